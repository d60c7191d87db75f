/*
 * Stores the animation names that the static enemy's states play, and the idle and impact
 * animation names that thrown ammo uses.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Entities;

namespace StandartBehaviors.Strongmen.Enemies.StaticEnemy
{
    /// <summary>
    /// Read from the enemy skeleton's native data; EnemyController copies each name into the
    /// matching state.
    /// </summary>
    public class StaticEnemySkeletonOptions : EnemyNativeDataBase
    {
        [MoonTypeConverter("AnimationName")]
        public string AnimationFire { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string AnimationPrepareForBattle { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string AnimationReadyForBattle { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string AnimationTransitionToIdle { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string AnimationNameIdle { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string AnimationNameAttack { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string AnimationNameDefeat { get; set; }
    }

    /// <summary>
    /// Read from the thrown object's native data; both names are passed to RangedAmmo, and a
    /// missing model gives null names.
    /// </summary>
    [GenerateBooster]
    public class RangedAmmoOptions : EnemyNativeDataBase
    {
        [MoonTypeConverter("AnimationName")]
        public string AnimationNameBoom { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string AnimationNameIdle { get; set; }
    }
}
