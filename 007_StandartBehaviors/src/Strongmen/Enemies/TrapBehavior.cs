/*
 * Runs a trap that fires one time when the player comes close. It detects the player in one of two
 * ways: a circular player sensor, or a distance check against player position events inside
 * OnUpdateFrame. Execute plays the attack animation and sound, and it damages the player directly
 * unless the trap has ranged ammo. If it has ammo, the projectile is released after the skeleton
 * raises a "fire" animation event. SpawnAmmo runs every frame before the executed check, so the
 * projectile keeps updating after the trap has fired.
 */
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Components.Physics;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Physics.Portable;
using StandartBehaviors.Strongmen.Enemies.StaticEnemy;
using System.Linq;
using Moon.Framework.Objects.Models.Entities;


namespace StandartBehaviors.Strongmen.Enemies
{
    public class TrapBehavior : EnemyBehaviorBase<TrapBehaviorSharedOptions, TrapBehaviorInternalOptions>,
        ILoadBehavior,
        IUpdateFrameBehavior
    {
        private SkeletonAnimation _animation;

        private SkeletonAnimation _animationIdle;

        private Skeleton _skeleton;

        public ISoundSource Sound;

        /// <summary>
        /// Created only when SensOnPlayerFixture is set; its Contact event triggers Execute.
        /// </summary>
        public Sensor _sensor;

        public bool AllowFire = true;

        public VisualObject RangedAmmo;

        public StaticEnemy.RangedAmmoOptions RangedAmmoOptions;

        public float RangedAmmoRotation;

        public MoonFixedJoint RangedAmmoJoint;

        private RangedAmmo _ammo;

        public bool AnimationEventFire;

        /// <summary>
        /// Set by Execute; stops both detection paths from firing again.
        /// </summary>
        private bool _executed;

        /// <summary>
        /// Together with AllowFire, limits the projectile to a single launch.
        /// </summary>
        private bool _ammoSpawned;

        public override void OnLoad(LoadArgs e)
        {
            _skeleton = Options.InternalOptions.Skeleton;

            var options = _skeleton.NativeDataModel as TrapSkeletonOptions;

            // Without TrapSkeletonOptions on the skeleton, the rest of the setup is skipped and
            // the fields stay unset.
            if (options == null)
                return;

            _skeleton.AnimationEventFired += AnimationEventFired;

            // Animations are matched by exact name; FirstOrDefault gives null when no animation
            // matches.
            _animation = _skeleton.Components.OfType<SkeletonAnimation>().FirstOrDefault(a => a.Name == options.AnimationName);

            _animationIdle = _skeleton.Components.OfType<SkeletonAnimation>().FirstOrDefault(a => a.Name == options.AnimationNameIdle);

            Sound = SoundSourceFactory.CreateSoundSource(Options.InternalOptions.SoundSource);

            RangedAmmo = Options.InternalOptions.RangedAmmo;

            // Sensor mode: the sensor's radius is AttackRadius, and OnUpdateFrame then skips the
            // distance check.
            if (Options.InternalOptions.SensOnPlayerFixture)
            {
                _sensor = Sender.AddCircleSensorPlayer("_sensor", Vector.Empty, Options.InternalOptions.AttackRadius);

                _sensor.Contact += Contact;
            }

            // With firing disabled the ammo object is hidden and dropped, so Execute damages the
            // player directly.
            if (!Options.AllowFire)
            {
                if (RangedAmmo != null)
                {
                    RangedAmmo.Visible = false;
                }

                RangedAmmo = null;
            }

            if (RangedAmmo!=null)
            {
                ExtractChild(RangedAmmo);

                RangedAmmo.Visible = false;

                // The ammo fixture uses the Player category, and it sits on a stiff fixed joint
                // until SpawnAmmo removes it.
                var knifeFixture = RangedAmmo.AddCircleFixture("knifeFixture", Vector.Empty, 30f, ObjectCategory.Player);

                knifeFixture.Bonce = 0.5f;

                RangedAmmo.CreateCollider();

                RangedAmmoRotation = -RangedAmmo.Rotation;

                RangedAmmoJoint = RangedAmmo.PhisicalBody.AddFixedJoint(100000f);

                RangedAmmoJoint.SetPosition(RangedAmmo.AbsolutePosition);

                RangedAmmoOptions = RangedAmmo.NativeDataModel as StaticEnemy.RangedAmmoOptions;

                _ammo = new RangedAmmo(_skeleton, RangedAmmo, RangedAmmoOptions?.AnimationNameIdle, RangedAmmoOptions?.AnimationNameBoom);

                // Counts a trap hit when the ammo reports that it dealt damage.
                _ammo.OnDamaged = OnDamaged;
            }
        }

        private void OnDamaged(object sender, System.EventArgs eventArgs)
        {
            SharedData.TrapsDamaged++;
        }

        private void AnimationEventFired(object sender, Moon.Framework.Objects.Adapters.AnimationEventArgs e)
        {
            switch (e.EventName)
            {
                case "fire":
                    AnimationEventFire = true;

                    break;
            }
        }

        void Contact(object sender, ContactArgs contactArgs)
        {
            if (_executed)
                return;

            Execute();
        }

        /// <summary>
        /// Runs once; both the sensor path and the distance path stop after the first run because
        /// _executed is set.
        /// </summary>
        public void Execute()
        {
            _animationIdle.Stop();

            if (Options.InternalOptions.ReturnToIdle)
            {
                // With ReturnToIdle, the idle animation restarts from the attack animation's
                // completion callback.
                _animation.StartAsync().Callback = o => _animationIdle.StartAsync();
            }
            else
            {
                _animation.StartAsync();
            }

            Sound.Play();

            // Without ammo the hit is immediate; with ammo it is counted later through the ammo's
            // OnDamaged.
            if (RangedAmmo == null)
            {
                Scene.BehaviorEventsManager.RiseEvent(new EventDataPlayerDamageContact(Sender.Name));

                SharedData.TrapsDamaged++;
            }

            _executed = true;
        }

        /// <summary>
        /// Does nothing until the "fire" event has arrived, then spawns the projectile once and
        /// updates it on every later call.
        /// </summary>
        public void SpawnAmmo()
        {
            if (!AnimationEventFire)
                return;

            if (AllowFire && !_ammoSpawned)
            {
                AllowFire = false;
                _ammoSpawned = true;

                RangedAmmoJoint?.Remove();

                _ammo?.Spawn(Sender.ScaleX);
            }

            _ammo?.Update(RangedAmmoRotation);
        }

        public override void OnUpdateFrame()
        {
            SpawnAmmo();

            if (_executed)
                return;

            // In sensor mode this only keeps the idle animation running; detection happens in
            // Contact.
            if (Options.InternalOptions.SensOnPlayerFixture)
            {
                if (!_animationIdle.Executing)
                {
                    _animationIdle.StartAsync();
                }

                return;
            }

            // No player position event this frame means no check this frame.
            var eventData = Scene.BehaviorEventsManager.ListenEvent<EventDataPlayerChangePosition>(this);

            if (eventData == null)
                return;

            var playerPosition = new Vector(eventData.PlayerPositionX, eventData.PlayerPositionY,
                eventData.PlayerPositionZ);

            // Example: a trap at (0,0,0) and a player at (30,40,0) are 50 apart, so an
            // AttackRadius of 60 triggers Execute.
            if ((playerPosition - Sender.AbsolutePosition).GetLength() < Options.InternalOptions.AttackRadius)
            {
                Execute();
            }
            else
            {
                if (!_executed && !_animationIdle.Executing)
                {
                    _animationIdle.StartAsync();
                }
            }
        }
    }

    /// <summary>
    /// Editor options shared by the trap prefab; AllowFire false removes the ranged ammo in OnLoad.
    /// </summary>
    [GenerateBooster]
    public class TrapBehaviorSharedOptions : BasicPrefabBehaviorOptions<TrapBehaviorInternalOptions>
    {
        public bool AllowFire { get; set; }
    }

    /// <summary>
    /// Per-instance trap setup read in OnLoad: skeleton, sound, optional ammo, trigger radius and
    /// detection mode.
    /// </summary>
    [GenerateBooster]
    public class TrapBehaviorInternalOptions : EnemyBehaviorInternalOptionsBase, IEnemyBehaviorOptionsAttackRadius
    {
        [MoonTypeEditor("CustomVisualObject"), MoonNativeData(typeof(TrapSkeletonOptions))]
        public Skeleton Skeleton { get; set; }

        [MoonTypeEditor("CustomVisualObject"), MoonTypeConverter("CustomObject")]
        public Dummy SoundSource { get; set; }

        [MoonTypeEditor("CustomVisualObject"), MoonTypeConverter("CustomObject")]
        [MoonNativeData(typeof(StandartBehaviors.Strongmen.Enemies.StaticEnemy.RangedAmmoOptions))]
        public VisualObject RangedAmmo { get; set; }

        public float AttackRadius { get; set; }

        public bool SensOnPlayerFixture { get; set; }

        public bool ReturnToIdle { get; set; }
    }
}
