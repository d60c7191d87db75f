/*
 * Base state for the gun-carrying enemy: it reaches the behavior, its sender object, the scene and
 * the skeleton options through the controller, and after each update it calls CheckStateChange,
 * which subclasses override to switch states.
 */
using Moon.Framework.Objects.Adapters;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scenes;

namespace StandartBehaviors.Strongmen.Enemies.StaticEnemyWithGun
{
    public abstract class StaticEnemyWithGunState : AnimationState<StaticEnemyWithGunController>, IStateControllerSource, IStateUpdate, IStateInit
    {
        #region Properties

        public BasicScene Scene
        {
            get { return Sender.ActualScene; }
        }

        IStateController IStateControllerSource.Controller
        {
            get { return Controller; }
            // The as cast leaves Controller null if a controller of another type is assigned, and
            // every property here reads through Controller.
            set { Controller = value as StaticEnemyWithGunController; }
        }

        public StaticEnemyWithGunBehavior Behavior
        {
            get
            {
                return Controller.Behavior;
            }
        }
        
        public VisualObject Sender
        {
            get
            {
                return Controller.Behavior.Sender;
            }
        }

        public StaticEnemyWithGunSkeletonOptions SkeletonOptions
        {
            get { return Controller.Behavior.SkeletonOptions; }
        }
        #endregion
        #region Methods

        public override void AfterUpdate()
        {
            CheckStateChange();
        }

        /// <summary>
        /// Empty by default, so a state that does not override it never leaves on its own.
        /// </summary>
        public virtual void CheckStateChange()
        {
        }

        #endregion
    }
}
