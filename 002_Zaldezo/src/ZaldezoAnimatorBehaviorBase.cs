/*
 * Gives an animated prefab behavior a state controller and access to its animator. Load first runs
 * the base load, then reads the animator's native data model as TAnimatorOptions, then builds the
 * controller through the subclass factory. Each Update ticks that controller when one exists.
 * FindAnimation looks up a BasicAnimation by name among the animator's components, while the
 * player members pass straight through to SceneGraphBehavior. Load must run before
 * AnimationControllerEnabled is used, because that property reads the controller without a null
 * check.
 */
using Zaldezo.Players;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Components.Animations;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using System.Linq;

namespace Zaldezo
{
    public abstract class ZaldezoAnimatorBehaviorBase<TOptions, TInternalOptions, TAnimatorOptions> : ZaldezoPrefabBehaviorBase<TOptions>, IBehaviorOptionsSender, IBehaviorAnimationContainer, IAnimationControllerEnabled
        where TOptions : PrefabBehaviorOptions<TInternalOptions>
        where TInternalOptions : PrefabInternalOptions, IAnimatorOptions, new()
        where TAnimatorOptions : class
    {
        #region Properties

        /// <summary>
        /// Null when the animator's native model is not a TAnimatorOptions, because the as cast
        /// yields null on a type mismatch.
        /// </summary>
        public TAnimatorOptions AnimatorOptions { get; set; }

        #endregion Properties

        #region Fields

        private StateController _animationController;

        #endregion Fields

        #region Methods

        /// <summary>
        /// Called on every Load; a null result makes Update skip ticking, but
        /// AnimationControllerEnabled then throws.
        /// </summary>
        protected abstract StateController InstanciateStateController();

        public void ExitGameModeIfNeeded()
        {
            // Acts only when the active player is an ZaldezoBehavior and Zaldezo has free hands;
            // otherwise does nothing.
            if (SceneGraphBehavior.ActualPlayer is ZaldezoBehavior && SceneGraphBehavior.Zaldezo.FreeHands)
            {
                SceneGraphBehavior.ExitGameModeOnTap();
            }
        }

        #endregion Methods

        public override UpdateOrder GetUpdateOrder()
        {
            return UpdateOrder.DynamicObject;
        }

        public bool PlayersMovement
        {
            get { return SceneGraphBehavior.PlayersMovement; }
            set { SceneGraphBehavior.PlayersMovement = value; }
        }

        public void TerminatePlayerPath()
        {
            foreach (var player in SceneGraphBehavior.Players)
            {
                // Players may hold null slots; the null-conditional call skips them instead of
                // throwing.
                player?.TerminatePath();
            }
        }

        public override void Update(UpdateArgs e)
        {
            if (_animationController != null)
            {
                _animationController.Update();
            }
        }

        public override void Load(LoadArgs e)
        {
            // The base load runs before the animator options are read and the controller is built.
            base.Load(e);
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

            // Takes the first match by exact, case-sensitive name, so "Run" does not find "run";
            // returns null when nothing matches.
            return Options.InternalOptions.Animator.Components.OfType<BasicAnimation>().FirstOrDefault(a => a.Name == name);
        }

        #region AnimationController

        public bool AnimationControllerEnabled
        {
            get
            {
                // Throws NullReferenceException before Load or when the factory returned null; the
                // setter has the same precondition.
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
