/*
 * Scrolls the camera sideways by a fixed step each time a GUI left or right button is released,
 * and slides a set of skeleton characters by the same offset. The step is clamped to the camera's
 * MinX/MaxX range. Load resolves both button prefabs from the linked GUI scene, hooks their
 * release handlers and builds one SkeletonAnimator per configured entry. It must run before any
 * scroll or Update, because Animators stays unset until then. Move starts an eased camera value
 * and linear skeleton values, and Update advances them every frame, calling Finish once after the
 * camera value stops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Core;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.Helpers;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Utilities;
using StandartBehaviors.SystemBehaviors;

namespace TorneVio.CameraScroll
{
    public class CameraScrollBehavior : Behavior<Camera, CameraScrollShared>,
        ILoadBehavior, IUpdateBehavior
    {
        /// <summary>
        /// Eased camera X; its IsUpdating state also acts as the busy flag that makes button
        /// presses ignored until the current scroll ends.
        /// </summary>
        private readonly SFloat _cameraPosition = new SFloat();

        private Prefab _left;
        private Prefab _right;

        /// <summary>
        /// Assigned only by Load; Update and Move iterate it, so Load must run first.
        /// </summary>
        private SkeletonAnimator[] Animators;

        /// <summary>
        /// Gates only new scrolls; a scroll already running still finishes after scrolling is
        /// disabled.
        /// </summary>
        private bool _scrollEnabled = true;

        /// <summary>
        /// Camera value's running state on the previous Update, used to detect the
        /// running-to-stopped edge so Finish is called once per scroll.
        /// </summary>
        private bool _prevUpdated = false;

        /// <summary>
        /// Reads _left and _right, so it needs Load to have run; if the GUI event bus has no action
        /// with the configured name, only the flag changes.
        /// </summary>
        public void SetScrollEnabled(bool value)
        {
            _scrollEnabled = value;

            var gui = ((GameScene) Scene).Gui as BasicScene;

            var eventBus = gui.GetEventBus();

            // Only the first action with a matching name is raised.
            var actionScript = eventBus.FirstOrDefault((e) => e.ActionName == Options.GuiButtonsVisibilityScript);

            if (actionScript != null)
            {
                Log.Instance.Message("call script Options.GuiButtonsVisibilityScript");

                actionScript.Event.Rise(_left, new Dictionary<string, object>()
                {
                    {"buttonName", _left.Name},
                    {"value", value},
                    {"time", Options.ButtonsAnimationDuration}
                });
                actionScript.Event.Rise(_right, new Dictionary<string, object>()
                {
                    {"buttonName", _right.Name},
                    {"value", value},
                    {"time", Options.ButtonsAnimationDuration}
                });
            }
        }


        /// <summary>
        /// Each failed check throws before the later steps, so a failed Load leaves buttons
        /// unhooked and Animators unset.
        /// </summary>
        public void Load(LoadArgs e)
        {
            _prevUpdated = false;

            var scene = Scene as GameScene;
            if (scene == null)
                throw new Exception("CameraScrollBehavior scene need to be GameScene");

            if (scene.Gui == null)
                throw new Exception("CameraScrollBehavior scene need have gui scene link");

            _left = scene.Gui?.FindByPath(Options.GuiButtonLeftPath) as Prefab;
            _right = scene.Gui?.FindByPath(Options.GuiButtonRightPath) as Prefab;

            if (_left == null)
                throw new Exception("Unable find left button prefab");

            if (_right == null)
                throw new Exception("Unable find right button prefab");

            var leftInput = _left.BehaviorInstance as PrefabInputEventsBehavior;
            var rightInput = _right.BehaviorInstance as PrefabInputEventsBehavior;

            if (leftInput == null)
                throw new Exception("left button prefab has no PrefabInputEventsBehavior");

            if (rightInput == null)
                throw new Exception("right button prefab has no PrefabInputEventsBehavior");

            // Scrolling is bound to the button-up action, so a scroll starts when the press is
            // released.
            leftInput.UpActionHandler = LeftScroll;
            rightInput.UpActionHandler = RightScroll;

            leftInput.RebindEvents();
            rightInput.RebindEvents();

            // A SkeletonAnimator constructor that throws aborts Load before Animators is assigned.
            List<SkeletonAnimator> temp = new List<SkeletonAnimator>();

            foreach (var animatorOptions in Options.Animators)
            {
                temp.Add(new SkeletonAnimator(Scene, animatorOptions));
            }

            Animators = temp.ToArray();
        }

        private void ForeachAnimator(Action<SkeletonAnimator> action)
        {
            foreach (var skeletonAnimator in Animators)
            {
                action?.Invoke(skeletonAnimator);
            }
        }

        /// <summary>
        /// Clamps offset so the camera X lands within [min, max] built from MinX/MaxX in either
        /// order; in CameraBounds mode that side is inset by half the camera width. Example: MinX
        /// 0, MaxX 1000, half width 400, camera at 500: +250 gives target 750 &gt; max 600, returns
        /// 100; -250 gives 250 &lt; min 400, returns -100.
        /// </summary>
        private float LimitOffset(float currentPosition, float cameraSize, float offset)
        {
            var senderPosition = Sender.Transform.PositionX;
            var targetSenderPosition = senderPosition + offset;
            var cameraRightBound = cameraSize;
            var cameraLeftBound = cameraSize;

            if (Options.CameraRightBoundsMode == CameraBoundsMode.CameraPosition)
                cameraRightBound = 0.0F;

            if (Options.CameraLeftBoundMode == CameraBoundsMode.CameraPosition)
                cameraLeftBound = 0.0F;

            var max = MathF.Max(Sender.MaxX, Sender.MinX) - cameraRightBound;
            var min = MathF.Min(Sender.MaxX, Sender.MinX) + cameraLeftBound;

            if (targetSenderPosition > max)
                return max - senderPosition;
            if (targetSenderPosition < min)
                return min - senderPosition;

            return offset;
        }

        private void LeftScroll(object o, MotionData motionData)
        {
            if (!_scrollEnabled)
                return;

            if (_cameraPosition.IsUpdating())
                return;

            // Half of the projected camera size; only its x part is used as the bound inset.
            var size = Scene.ApplyedCamera.GetBoundsProjection().GetSize() * 0.5F;

            var offset = LimitOffset(Sender.Transform.PositionX, size.x, -Options.OffsetX);

            // Near-zero offsets mean the camera is already at a limit; skipping them avoids
            // starting animations or raising OnStart.
            if (MathF.Abs(offset) > 0.001F)
            {
                // Duration is scaled by the fraction of a full step actually taken: Duration 1,
                // OffsetX 250, clamped offset 100 gives 0.4.
                var time = Options.Duration * MathF.Abs(offset) / Options.OffsetX;

                Move(offset, time);
            }
        }

        private void RightScroll(object o, MotionData motionData)
        {
            if (!_scrollEnabled)
                return;

            if (_cameraPosition.IsUpdating())
                return;

            var size = Scene.ApplyedCamera.GetBoundsProjection().GetSize() * 0.5F;
            var offset = LimitOffset(Sender.Transform.PositionX, size.x, Options.OffsetX);

            if (MathF.Abs(offset) > 0.001F)
            {
                var time = Options.Duration * MathF.Abs(offset) / Options.OffsetX;

                Move(offset, time);
            }
        }


        /// <summary>
        /// The sign of offset picks the facing direction: skeletons are flipped, restarted and
        /// moved linearly, and the camera moves with SoftSmooth easing over the same duration, so
        /// both set off together.
        /// </summary>
        private void Move(float offset, float duration)
        {
            var scale = offset > 0 ? 1.0F : -1.0F;

            ForeachAnimator((a) => a.SetScale(scale));
            ForeachAnimator((a) => a.Start());
            ForeachAnimator((a) => a.Move(offset, duration));

            var senderPos = Sender.Transform.PositionX;

            // Restarts the camera value from the camera's current X before targeting current X
            // plus offset.
            _cameraPosition.SetAll(senderPos);
            _cameraPosition.SetConfig(new SConfig(Ease.SoftSmooth, duration));
            _cameraPosition.SetTarget(senderPos + offset);


            Log.Instance.Message("call OnStart script");
            Options.OnStart?.Rise(Sender);
        }

        /// <summary>
        /// Stops every skeleton's sound and animation, returns them to idle, then raises OnStop if
        /// one is set.
        /// </summary>
        public void Finish()
        {
            ForeachAnimator((a) => a.Stop());
            Log.Instance.Message("call OnStop script");
            Options.OnStop?.Rise(Sender);
        }

        /// <summary>
        /// While the camera value runs, its value is written to the camera and the change is raised
        /// at once; Finish runs on the next Update after it stops. Skeletons advance every frame on
        /// their own values.
        /// </summary>
        public void Update(UpdateArgs e)
        {
            var isUpdating = _cameraPosition.IsUpdating();

            if (isUpdating)
            {
                _cameraPosition.Update(e.Time);
                Sender.Transform.PositionX = _cameraPosition.Get();
                Sender.ImmediateRiseTransformChanged();
            }
            else if (_prevUpdated)
            {
                Finish();
            }

            _prevUpdated = isUpdating;

            ForeachAnimator((a) => a.Update(e.Time));
        }
    }

    /// <summary>
    /// One skeleton object with its original X scale, its candidate animations and an optional
    /// sound; plays a randomly chosen animation while sliding along X.
    /// </summary>
    public class SkeletonAnimator
    {
        public float OriginScaleX;
        public Skeleton Animator;
        public SkeletonAnimation[] Animations;
        public SoundComponent Sound;
        private SkeletonAnimation _actualAnimation;

        private readonly SFloat _position = new SFloat();

        /// <summary>
        /// Throws if the object is missing or none of the named animations resolve; a single
        /// missing animation or a missing sound only logs a warning.
        /// </summary>
        public SkeletonAnimator(BasicScene scene, AnimatorOptions options)
        {
            Animator = scene.FindByPath(options.ObjectPath) as Skeleton;

            if (Animator == null)
                throw new Exception($"unable to locate object {options.ObjectPath}");

            _position.SetAll(Animator.PositionX);
            // Kept so SetScale flips relative to the original: origin 0.8 with scale -1 gives
            // -0.8.
            OriginScaleX = Animator.ScaleX;

            List<SkeletonAnimation> anims = new List<SkeletonAnimation>();

            foreach (string animation in options.Animations)
            {
                var anim = Animator.FindComponent<SkeletonAnimation>(animation);
                if (anim == null)
                    Log.Instance.Warning($"unable to find animation {animation} in {options.ObjectPath}");
                else
                    anims.Add(anim);
            }

            if (anims.Count == 0)
                throw new Exception($"unable to find any animations of object {options.ObjectPath}");
            Animations = anims.ToArray();

            Sound = Animator.FindComponent<SoundComponent>(options.SoundConponent);

            if (Sound == null)
                Log.Instance.Warning($"unable to find sound {options.SoundConponent} in {options.ObjectPath}");
        }

        public void Move(float offset, float duration)
        {
            var senderPos = Animator.Transform.PositionX;

            _position.SetAll(senderPos);
            _position.SetConfig(new SConfig(Ease.Linear, duration));
            _position.SetTarget(senderPos + offset);
        }

        public void SetScale(float scale)
        {
            Animator.ScaleX = scale * OriginScaleX;
            Animator.ImmediateRiseTransformChanged();
        }

        public void Start()
        {
            Sound?.Play(true);
            // Stops the previous animation first so only one plays per skeleton.
            _actualAnimation?.Stop();
            // Picks one of the animations at random on each start, passing the first and last
            // index as bounds.
            var anim = Animations[MathF.Random(0, Animations.Length - 1)];
            anim.SetupBonesOnStartupPose = true;
            anim.SetupSlotsOnStartupPose = true;
            anim.Circled = true;
            anim.Start();
            _actualAnimation = anim;
        }

        public void Stop()
        {
            Sound?.Stop();
            _actualAnimation?.Stop();
            // Returns the skeleton to its idle state after the scroll animation stops.
            Animator.StartIdle();
        }


        /// <summary>
        /// Does nothing once the position value has stopped, so Update stays idle between scrolls.
        /// </summary>
        public void Update(float dt)
        {
            if (!_position.IsUpdating())
                return;

            _position.Update(dt);
            Animator.Transform.PositionX = _position.Get();
            Animator.ImmediateRiseTransformChanged();
        }
    }
}
