/*
 * A spike trap with two sides, driven by ThornsController's animation states. Loading picks an
 * idle state from Options.Enabled and builds an optional polygon sensor for each side. Each frame,
 * the sensor for the current side is checked. A hit raises a damage event and turns that sensor
 * off until Enabled is set again. In the editor, the shared options pose the skeleton in the
 * matching idle animation.
 */
using StandartBehaviors.Strongmen.Enemies;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Components.Physics;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.Strongmen.Elements.Traps
{
    public class ThornsBehavior : EnemyBehaviorBase<ThornsBehaviorSharedOptions, ThornsBehaviorInternalOptions>, ITriggerBehavior, IBehaviorAnimationContainer
    {
        /// <summary>
        /// Public so that ThornsController's constructor can read the animation names; it is null
        /// if the skeleton's native data is not ThornsSkeletonOptions.
        /// </summary>
        public ThornsSkeletonOptions AnimatorOptions;
        private bool _enabled;
        private ThornsController _controller;
        private Sensor _top;
        private Sensor _bottom;

        public override void OnLoad(LoadArgs e)
        {
            base.OnLoad(e);

            // This must be set before the controller is built on the next line, because the
            // controller reads its animation names from it.
            AnimatorOptions = Options.InternalOptions.Skeleton.NativeDataModel as ThornsSkeletonOptions;

            _controller = new ThornsController(this);

            // Loading sets an idle state directly, without the transition the Enabled setter
            // starts: enabled starts at bottom idle, disabled at top idle.
            _enabled = Options.Enabled;
            if (_enabled)
                _controller.SetState<ThornsStateBottomIdle>();
            else
                _controller.SetState<ThornsStateTopIdle>();

            // Either damage zone is optional; a missing polygon leaves its sensor null, and that
            // side never deals damage.
            if (Options.InternalOptions.DamageZoneTop != null)
                _top = Sender.AddPolygonSensor("_top",
                    Options.InternalOptions.DamageZoneTop.GetVertexes(), ObjectCategory.Player);

            if (Options.InternalOptions.DamageZoneBottom != null)
                _bottom = Sender.AddPolygonSensor("_bottom",
                    Options.InternalOptions.DamageZoneBottom.GetVertexes(), ObjectCategory.Player);

            Sender.CreateCollider();
        }

        public override void OnUpdateFrame()
        {
            base.OnUpdateFrame();

            // The controller advances first; then Enabled selects the bottom zone and disabled
            // selects the top zone.
            _controller.Update();

            if (Enabled)
            {
                // A hit raises one damage event with Throns set, plays the damage sound registered
                // in the controller, and switches this sensor off, so a player standing in the
                // zone is hit once, not every frame.
                if (_bottom != null && _bottom.IsActive)
                {
                    Scene.BehaviorEventsManager.RiseEvent(new EventDataPlayerDamageContact(Sender.Name) { Throns = true });
                    _controller.SoundController.PlaySound(Options.InternalOptions.SoundSourceDamage);
                    // The zone is re-enabled when the spikes are toggled.
                    _bottom.Enabled = false;
                }
            }
            else
            {
                if (_top != null && _top.IsActive)
                {
                    Scene.BehaviorEventsManager.RiseEvent(new EventDataPlayerDamageContact(Sender.Name) { Throns = true });
                    _controller.SoundController.PlaySound(Options.InternalOptions.SoundSourceDamage);
                    _top.Enabled = false;
                }
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                // Every set starts a transition and switches both sensors back on, so each toggle
                // allows one more hit; true runs top-to-bottom and false runs bottom-to-top.
                _enabled = value;
                if (_top != null)
                    _top.Enabled = true;
                if (_bottom != null)
                    _bottom.Enabled = true;
                if (value)
                    _controller.SetState<ThornsStateTopToBottom>();
                else
                    _controller.SetState<ThornsStateBottomToTop>();
            }
        }

        public BasicAnimation FindAnimation(string name)
        {
            // Resolves an animation by name among the configured skeleton's components.
            return Options.InternalOptions.Skeleton.FindComponent<BasicAnimation>(name);
        }
    }

    [GenerateBooster]
    public class ThornsBehaviorSharedOptions : BasicPrefabBehaviorOptions<ThornsBehaviorInternalOptions>, ITriggerBehaviorOptions
    {
        public bool Enabled { get; set; }

        public override void OnSynchronizeOptions(IPrefabContext context)
        {
            // Every lookup is null-checked, so incomplete options skip the preview and go straight
            // to the base sync.
            if (InternalOptions != null && InternalOptions.Skeleton != null)
            {
                var so = InternalOptions.Skeleton.NativeDataModel as ThornsSkeletonOptions;
                if (so != null)
                {
                    var animation = InternalOptions.Skeleton.FindComponent<BasicAnimation>(Enabled ? so.AnimationNameBottomIdle : so.AnimationNameTopIdle);
                    if (animation != null)
                    {
                        // A skeleton animation is moved to time 0.1 instead of being started; any
                        // other animation is simply started.
                        var skeletonAnimation = animation as SkeletonAnimation;
                        if (skeletonAnimation != null)
                            skeletonAnimation.AnimationSetTime(0.1f);
                        else
                            animation.Start();
                    }
                }
            }

            base.OnSynchronizeOptions(context);
        }
    }

    [GenerateBooster]
    public class ThornsBehaviorInternalOptions : EnemyBehaviorInternalOptionsBase
    {
        /// <summary>
        /// Both the behavior and the shared options cast this skeleton's native data to
        /// ThornsSkeletonOptions.
        /// </summary>
        [MoonNativeData(typeof(ThornsSkeletonOptions))]
        [MoonTypeEditor("CustomVisualObject")]
        public Skeleton Skeleton { get; set; }

        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public Dummy SoundSourceTopToBottom { get; set; }

        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public Dummy SoundSourceBottomToTop { get; set; }

        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public Dummy SoundSourceDamage { get; set; }

        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public Polygon DamageZoneTop { get; set; }

        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public Polygon DamageZoneBottom { get; set; }
    }

    [GenerateBooster]
    public class ThornsSkeletonOptions : EnemyNativeDataBase
    {
        [MoonTypeConverter("AnimationName")]
        public string AnimationNameTopToBottom { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string AnimationNameBottomToTop { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string AnimationNameTopIdle { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string AnimationNameBottomIdle { get; set; }
    }
}
