/*
 * Stores the names of the trap's attack and idle animations, which TrapBehavior reads from its
 * skeleton's native data.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Entities;

namespace StandartBehaviors.Strongmen.Enemies
{
    [GenerateBooster]
    public class TrapSkeletonOptions: EnemyNativeDataBase
    {
        [MoonTypeConverter("AnimationName")]
        public string AnimationName { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string AnimationNameIdle { get; set; } 
    }
}
