/*
 * Loads and runs a static enemy that stands in place and can melee or throw a knife. OnLoad reads
 * the skeleton and knife from the options, builds the EnemyController and puts it in idle.
 * Skeleton animation events set flags that the controller's states read, and each frame turns the
 * enemy toward the player and advances the controller. Damage switches the enemy to the defeat
 * state and updates shared kill counters once.
 */
using System;
using Moon.Framework.Objects.Adapters;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Objects;
using StandartBehaviors;
using Moon.Framework.Objects.Models.Scenes;
using StandartBehaviors.Strongmen.Enemies.StaticEnemyWithGun;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models;
using Moon.Framework.Physics.Portable;

namespace StandartBehaviors.Strongmen.Enemies.StaticEnemy
{
    public class StaticEnemyBehavior : EnemyBehaviorBase<StaticEnemyBehaviorSharedOptions, StaticEnemyBehaviorInternalOptions>, IBehaviorAnimationContainer
    {
        #region Fields

        /// <summary>
        /// Created in OnLoad; OnUpdateFrame and HandleDamage depend on it.
        /// </summary>
        EnemyController _controller;

        public VisualObject Knife;
        public RangedAmmoOptions KnifeOptions;

        /// <summary>
        /// Set by the skeleton's "fire" event and read by the fire state; nothing here clears it.
        /// </summary>
        public bool AnimationEventFire = false;
        public float ScaleX;
        public float KnifeRotation;
        public Skeleton EnemySkeleton;
        public StaticEnemySkeletonOptions SkeletonOptions;
        public MoonFixedJoint KnifeJoint;
        public bool AllowFire = true;

        #endregion
        #region Methods

        /// <summary>
        /// Moves a child from this object onto its layer. Its scale is first multiplied by the
        /// parent's, because it no longer inherits that scale once it is placed directly on the
        /// layer.
        /// </summary>
        public void ExtractChild(VisualObject child)
        {
            Vector scale = child.Transform.Scale;
            Sender.RemoveObject(child);
            child.Transform.Scale = Sender.Transform.Scale * scale;
            Sender.GetLayer().AddObject(child);
        }

        public override void OnLoad(LoadArgs e)
        {
            // Adds one to the level enemy count that HandleDamage later matches with
            // LevelPiratesKilled.
            SharedData.LevelPiratesCount++;
            EnemySkeleton = Options.InternalOptions.Skeleton;
            EnemySkeleton.SetSetupSlotsToStartapPose(true);
            EnemySkeleton.SetStaticBounds(true);
            Knife = Options.InternalOptions.Knife;
            SkeletonOptions = EnemySkeleton.NativeDataModel as StaticEnemySkeletonOptions;
            // Must follow the SkeletonOptions assignment, because the controller's constructor
            // reads animation names from it.
            _controller = new EnemyController(this);
            ScaleX = MathF.Abs(Sender.ScaleX);
            // With firing disabled the knife is hidden and dropped, so the knife setup below and
            // ammo creation in the fire state are skipped.
            if (!Options.AllowFire)
            {
                if (Knife != null)
                    Knife.Visible = false;
                Knife = null;
            }

            if (Knife != null)
            {
                ExtractChild(Knife);
                Knife.Visible = false;

                // Gives the knife a circle fixture of radius 30 so it can collide once it is
                // thrown.
                var fixDef = Knife.AddCircleFixture("knifeFixture", Vector.Empty, 30f, ObjectCategory.Layer4, ObjectCategory.None);
                fixDef.Bonce = 0.5f;
                Knife.CreateCollider();

                KnifeRotation = -Knife.Rotation;
                // Pins the knife where it stands with a stiff fixed joint until the fire state
                // removes the joint.
                KnifeJoint = Knife.PhisicalBody.AddFixedJoint(100000f);
                KnifeJoint.SetPosition(Knife.AbsolutePosition);
                KnifeOptions = Knife.NativeDataModel as RangedAmmoOptions;
            }
            Sender.DynamicBody = false;
            Sender.FixedRotation = true;
            Sender.CreateCollider();

            if (EnemySkeleton != null)
            {
                EnemySkeleton.AnimationEventFired += AnimationEventFired;
            }

            // Selects idle and runs one update at once, so the first frame already shows the idle
            // pose.
            _controller.SetState<EnemyStateIdle>();
            _controller.Update();

            if (Options.AllowFire)
            {
                EnemySkeleton.SetSetupSlotsToStartapPose(true);
                OverrideRangedSensor = null;
            }
        }

        void AnimationEventFired(object sender, AnimationEventArgs e)
        {
            switch (e.EventName)
            {
                case "fire":
                    AnimationEventFire = true;
                    break;
                case "attack":
                    break;
            }
        }

        /// <summary>
        /// The early return stops repeated damage from counting the kill or raising the defeat
        /// event more than once.
        /// </summary>
        public override void HandleDamage()
        {
            if (_controller.CurrentState is EnemyStateDefeat)
                return;
            SharedData.PiratesKilled++;
            SharedData.LevelPiratesKilled++;
            Scene.BehaviorEventsManager.RiseEvent<EventDataEnemyDefeat>(EventDataEnemyDefeat.GetData(this));
            _controller.SetState<EnemyStateDefeat>();
        }

        public override void OnUpdateFrame()
        {
            // If no state is set, idle is selected again before the update.
            if (_controller.CurrentState == null)
                _controller.SetState<EnemyStateIdle>(); ;
            if (!(_controller.CurrentState is EnemyStateDefeat))
                LookAtPlayer();
            _controller.Update();
        }

        /// <summary>
        /// Returns null when there is no skeleton; otherwise looks the animation up by name among
        /// the skeleton's components.
        /// </summary>
        public BasicAnimation FindAnimation(string name)
        {
            if (EnemySkeleton == null)
                return null;
            return EnemySkeleton.FindComponent<BasicAnimation>(name);
        }
        #endregion
    }
}
