/*
 * Defeat state: on entry it subtracts DefeatZOffset from the skeleton's Z position, gives it a new
 * ObjectsMetaData, and fades it out over the animation's duration.
 */
using Moon.Framework.Objects.Models;
using StandartBehaviors;

namespace StandartBehaviors.Strongmen.Enemies.StaticEnemyWithGun
{
    public class StaticEnemyWithGunStateDefeat : StaticEnemyWithGunState
    {
        #region Methods
        
        public override void StateActivated()
        {
            base.StateActivated();
            Controller.Behavior.Options.InternalOptions.Skeleton.AbsolutePosition -= new Moon.Framework.Mathematics.Vector(0,0,Controller.Behavior.Options.InternalOptions.DefeatZOffset);
            Controller.Behavior.Options.InternalOptions.Skeleton.MetaData = new ObjectsMetaData();
            EnemyAnimationHelper.FadeEnemy(Controller.Behavior.Options.InternalOptions.Skeleton, AnimationDuration());
        }

        #endregion
    }
}
