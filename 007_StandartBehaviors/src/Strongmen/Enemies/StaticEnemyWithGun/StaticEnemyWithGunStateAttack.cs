/*
 * Melee attack state: while the player stays in melee range, it raises a circle-attack event whose
 * radius scales with animation progress, and it returns to ready when the player leaves or the
 * animation ends.
 */
using System;
using Moon.Framework.Objects.Behaviors;
using StandartBehaviors;

namespace StandartBehaviors.Strongmen.Enemies.StaticEnemyWithGun
{
    public class StaticEnemyWithGunStateAttack : StaticEnemyWithGunState
    {
        #region Fields
        public EventDataEnemyCirlceAttack EventDataEnemyAttack = new EventDataEnemyCirlceAttack(String.Empty); 
        #endregion
        #region Methods
        
        public override void CheckStateChange()
        {
            if (!Behavior.IsMeleeSensorActive)
                Controller.SetState<StaticEnemyWithGunStateReady>();
            else
            if (AnimationTime() > 0.2)
            {
                // No event is raised during the first 0.2 of animation time; after that the radius
                // is AttackRadius times AnimationPercent, so if AnimationPercent returns 0.5, an
                // AttackRadius of 2 gives 1. The same event object is reused and overwritten on
                // each raise.
                EventDataEnemyAttack.DamageSourceName = Controller.Behavior.Sender.Name;
                EventDataEnemyAttack.Center = Sender.AbsolutePosition;
                EventDataEnemyAttack.Radius = Behavior.Options.InternalOptions.AttackRadius*AnimationPercent();
                Sender.Scene.BehaviorEventsManager.RiseEvent<EventDataEnemyCirlceAttack>(EventDataEnemyAttack);
            }

            if (!IsAnimationExecuting())
                Controller.SetState<StaticEnemyWithGunStateReady>();
        }

        #endregion
    }
}
