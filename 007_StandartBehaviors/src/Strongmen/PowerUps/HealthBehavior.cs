/*
 * Health power-up. It is a dynamic body held by a fixed joint at its spawn point. It refuses a
 * pick while player health is above 0.99. Its Picked does not call the base method, so no screen
 * mover runs. Instead it scales the object, raises a health-picked event and registers a
 * HealthUpdater. That updater drags the joint next to the player each frame. When health drops
 * below StartHealth + 0.01, the updater removes itself and plays the deactivated animation.
 */
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Components.Physics;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Physics.Portable;

namespace StandartBehaviors.Strongmen.PowerUps
{
    public class HealthBehavior : BasicPowerUpBehavior<HealthBehaviorSharedOptions, HealthBehaviorInternalOptions>
    {
        private float _z;
        private MoonFixedJoint _joint;

        protected override MoveToGuiConfiguration MoveToGuiConfiguration => MoveToGuiConfiguration.Health;

        protected override Vector ScreenPosition
        {
            get
            {
                var live = Scene.BehaviorEventsManager.ListenEvent<EventDataGuiLivesPosition>(this);

                if (live != null)
                    return live.Position;

                return base.ScreenPosition;
            }
        }

        private Fixture _fixture;
        protected override void OnLoad()
        {
            base.OnLoad();
            Sender.DynamicBody = true;
            Sender.FixedRotation = true;

            // Romb fixture of size 5 at the centre, in Category5.
            _fixture = Sender.AddRombFixture("_body", Vector.Empty, 5, ObjectCategory.Category5);
            
        }

        protected override void AfterLoad()
        {
            base.AfterLoad();

            // Added in AfterLoad, after the base has created the collider.
            _joint = Sender.PhisicalBody.AddFixedJoint(100.0f);
            _joint.SetPosition(Sender.AbsolutePosition);

            // Starting depth is cached so the joint target keeps this z while following the
            // player.
            _z = Sender.AbsolutePosition.z;
        }

        public override bool AllowPick()
        {
            var ev = Package.CurrentScene.BehaviorEventsManager.ListenEvent<EventDataPlayerHealth>(this);

            if (ev != null)
            {
                // Example: health 1.0 refuses the pick; 0.5 allows it; with no health event the
                // pick is allowed.
                if (ev.Health > 0.99f)
                    return false;
            }

            return true;
        }

        public override void Picked()
        {
            Sender.ScaleAnimation.SetScale(new Vector(Options.InternalOptions.PickedScale, Options.InternalOptions.PickedScale, 1), 0.25f);
            Sender.ScaleAnimation.Start();

            Scene.BehaviorEventsManager.RiseEvent(new EventDataHealthPicked());

            // Kept in a field so Update can unregister it exactly once.
            Scene.AddUpdateObject(_updater = new HealthUpdater(this));
        }

        HealthUpdater _updater;
        public void Update(float time)
        {
            DoIdle();

            var pos = Scene.BehaviorEventsManager.ListenEvent<EventDataPlayerChangePosition>(this);

            if (pos != null)
            {
                if (_joint != null)
                    _joint.SetPosition(new Vector(pos.PlayerFixturePositionX + (pos.Reverse ? 100 : -100), pos.PlayerFixturePositionY + 100, _z));
            }

                var health = Package.CurrentScene.BehaviorEventsManager.ListenEvent<EventDataPlayerHealth>(this);
            if (health != null)
            {

                if (health.Health < Constants.StartHealth + 0.01f)
                {

                    // The null check means the updater is removed, and the deactivated animation
                    // started, only on the first low-health frame.
                    if (_updater != null)
                    {
                        Scene.RemoveUpdateObject(_updater);
                        _updater = null;

                        StartDeactivated();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scene update object that forwards each Update to its HealthBehavior.
    /// </summary>
    public class HealthUpdater : BasicObject
    {
        private readonly HealthBehavior _behavior;

        public HealthUpdater(HealthBehavior behavior)
        {
            _behavior = behavior;
        }

        public override void Update(float time)
        {
            _behavior.Update(time);

            base.Update(time);
        }

        public override DataPackage Package => null;
    }
}
