/*
 * Works like the scene-bound animator base but derives from the independent prefab base. Its Load
 * does not call base.Load; it only reads the animator's native model as TAnimatorOptions and
 * builds the state controller through the subclass factory. The controller is ticked on each
 * Update when present. ReinstanciateStateController lets callers swap in a fresh controller at any
 * time after Load.
 */
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using System.Linq;

namespace Zaldezo
{
    public abstract class ZaldezoIndependentAnimatorBehaviorBase<TOptions, TInternalOptions, TAnimatorOptions> : ZaldezoIndependentPrefabBehaviorBase<TOptions>, IBehaviorOptionsSender, IBehaviorAnimationContainer, IAnimationControllerEnabled
        where TOptions : PrefabBehaviorOptions<TInternalOptions>
        where TInternalOptions : PrefabInternalOptions, IAnimatorOptions, new()
        where TAnimatorOptions : class
    {
        #region Properties

        public TAnimatorOptions AnimatorOptions { get; set; }

        #endregion Properties

        #region Fields

        private StateController _animationController;

        #endregion Fields

        #region Methods

        protected abstract StateController InstanciateStateController();

        /// <summary>
        /// The old controller is dropped, and its Enabled value is not carried over to the new one.
        /// </summary>
        public void ReinstanciateStateController()
        {
            _animationController = InstanciateStateController();
        }

        #endregion Methods

        public override void Update(UpdateArgs e)
        {
            if (_animationController != null)
            {
                _animationController.Update();
            }
        }

        public override void Load(LoadArgs e)
        {
            // Unlike the scene-bound variant, this Load does not call base.Load first.
            if (Options.InternalOptions.Animator != null)
            {
                AnimatorOptions = Options.InternalOptions.Animator.NativeDataModel as TAnimatorOptions;
            }

            _animationController = InstanciateStateController();
        }

        public virtual BasicAnimation FindAnimation(string name)
        {
            if (Options.InternalOptions.Animator == null)
            {
                return null;
            }

            // First exact, case-sensitive name match; returns null if there is no animator or no
            // match.
            return Options.InternalOptions.Animator.Components.OfType<BasicAnimation>().FirstOrDefault(a => a.Name == name);
        }

        #region AnimationController

        public bool AnimationControllerEnabled
        {
            get
            {
                // Needs Load to have produced a non-null controller, or this throws
                // NullReferenceException.
                return _animationController.Enabled;
            }
            set
            {
                _animationController.Enabled = value;
            }
        }

        #endregion AnimationController
    }
}
