/*
 * Moves a fish horizontally under a small state machine. Load caches the starting position, reads
 * FishAnimatorOptions from the animator object's native data, and starts swimming. States shift
 * the cached X through MoveX. Each frame the controller gets the scene's elapsed time, the states
 * update, and the cached position is written back to the object.
 */
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.Strongmen.Npc.Fish
{
    public class FishBehavior : PrefabBehavior<FishShared>, IUpdateFrameBehavior, ILoadBehavior, IBehaviorAnimationContainer
    {
        public FishAnimatorOptions AnimatorOptions;
        /// <summary>
        /// Working position; only its x component changes, through MoveX.
        /// </summary>
        private Vector _position;
        private FishController _controller;

        public void UpdateFrame()
        {
            // This must be set before Update, because the states advance their timers by
            // Controller.Time.
            _controller.Time = Scene.LastUpdateTime;
            _controller.Update();

            // The cached position overwrites the object's absolute position every frame.
            Sender.AbsolutePosition = _position;
            Sender.ImmediateRiseTransformChanged();
        }

        public void Load(LoadArgs e)
        {
            _position = Sender.Transform.Position;
            if (Options.InternalOptions.Animator != null)
            {
                AnimatorOptions = Options.InternalOptions.Animator.NativeDataModel as FishAnimatorOptions;
            }
            _controller = new FishController(this);
            _controller.SetState<FishSwim>(0f);
        }

        public Moon.Framework.Objects.Models.Abstracts.VisualObject Animator => Options.InternalOptions.Animator;

        public BasicAnimation FindAnimation(string name)
        {
            var animator = Animator;
            if (animator == null)
            {
                return null;
            }
            // Returns the first animation component with that name, or null if there is none.
            return animator.Components.OfType<BasicAnimation>().FirstOrDefault(a => a.Name == name);
        }

        public void MoveX(float dx)
        {
            _position.x += dx;
        }
    }
}
