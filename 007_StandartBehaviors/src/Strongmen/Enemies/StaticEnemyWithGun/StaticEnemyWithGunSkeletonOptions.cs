/*
 * Native data of the enemy skeleton, holding one animation name per state; the controller reads
 * the idle, ready, attack, fire, defeat and get-ready names from here when it builds its states.
 */
using Moon.Framework.Core;

namespace StandartBehaviors.Strongmen.Enemies.StaticEnemyWithGun
{
    public class StaticEnemyWithGunSkeletonOptions : EnemyNativeDataBase
    {
        #region Fields

        [MoonTypeConverter("AnimationName")]
        public string AnimationFire { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string AnimationIdle { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string AnimationReady { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string AnimationAttack { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string AnimationDefeat { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string AnimationGetReady { get; set; }
        #endregion

    }
}
