/*
 * Native data of the gun object, holding the name of its fire animation.
 */
using Moon.Framework.Core;

namespace StandartBehaviors.Strongmen.Enemies.StaticEnemyWithGun
{
    public class StaticEnemyWithGunGunOptions : EnemyNativeDataBase
    {
        #region Fields

        [MoonTypeConverter("AnimationName")]
        public string AnimationFire { get; set; }

        #endregion
    }
}
