using Moon.Framework.Core;
using Moon.Framework.Objects.Adapters;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;

namespace StandartBehaviors.Strongmen.Enemies.StaticEnemyWithGun
{
    /// <summary>
    /// Editor-facing settings for the gun enemy: the objects it uses, its sound sources, and the
    /// sensor, attack and defeat values read by the interfaces below.
    /// </summary>
    [GenerateBooster]
    public class StaticEnemyWithGunBehaviorInternalOptions : EnemyBehaviorInternalOptionsBase, 
        IEnemyBehaviorOptionsDamageReciever,
        IEnemyBehaviorOptionsAttackRadius,
        IEnemyBehaviorOptionsMelee,
        IEnemyBehaviorOptionsRanged,
        IEnemyBehaviorDefeatFadeDuration,
        IEnemyBehaviorDefeatZOffset
    {
        #region Fields

        /// <summary>
        /// Ammo object shown or hidden together with the gun.
        /// </summary>
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public VisualObject Ammo { get; set; }
        /// <summary>
        /// Gun skeleton whose native data holds its fire animation name.
        /// </summary>
        [MoonTypeEditor("CustomVisualObject")]
        [MoonNativeData(typeof(StaticEnemyWithGunGunOptions))]
        public Skeleton Gun { get; set; }
        /// <summary>
        /// Body skeleton; its native data supplies every state's animation name.
        /// </summary>
        [MoonTypeEditor("CustomVisualObject")]
        [MoonNativeData(typeof(StaticEnemyWithGunSkeletonOptions))]
        public Skeleton Skeleton { get; set; }

        #region BehaviorInterface
        /// <summary>
        /// Voice played by the attack state.
        /// </summary>
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public Dummy SoundSourceAttack { get; set; }

        /// <summary>
        /// Sound played when the fire state starts.
        /// </summary>
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public Dummy SoundSourceFire { get; set; }

        /// <summary>
        /// Gun shot sound registered with the controller as a plain sound.
        /// </summary>
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public Dummy SoundSourceGunFire { get; set; }

        /// <summary>
        /// Played when the defeat state starts, alongside the fade.
        /// </summary>
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public Dummy SoundSourceDefeat { get; set; }

        /// <summary>
        /// Played when the get-ready state starts.
        /// </summary>
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public Dummy SoundSourceGetReady { get; set; }

        /// <summary>
        /// Voice played from the get-ready state's activation, in addition to SoundSourceGetReady.
        /// </summary>
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public Dummy SoundSourceGetReady1 { get; set; }

        /// <summary>
        /// if distance from player less then that, player can damage enemy if enemy not in attack mode 
        /// </summary>
        public float DamageRecieverRadius { get; set; }
        
        /// <summary>
        /// if distance from player less then that, player can damage enemy if enemy in attack mode 
        /// </summary>
        public float AttackRadius { get; set; }
        /// <summary>
        /// if distance from player less then that, enemy is attacking player
        /// </summary>
        public float MeleeSensorRadius { get; set; }
        /// <summary>
        /// if distance from player less then that, enemy firing at player with ranged weapon
        /// </summary>
        public float RangedSensorRadius { get; set; }
        
        /// <summary>
        /// enemy defeat fade duration
        /// </summary>
        public float DefeatFadeDuration { get; set; }
        
        /// <summary>
        /// basic robot has pivot at bottom so if you want to shift object upper on Z just set that parameter
        /// </summary>
        public float DefeatZOffset { get; set; }
        #endregion 
        #endregion
    }
}
