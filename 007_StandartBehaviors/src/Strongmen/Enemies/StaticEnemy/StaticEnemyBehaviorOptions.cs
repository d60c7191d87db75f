/*
 * Options of a static enemy: the shared AllowFire shows or hides the knife on each options sync,
 * and the internal options fill the radius contracts that EnemyBehaviorBase checks at load and
 * every frame.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Behaviors.States;
using Moon.Framework.Objects.Models;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Scripting;

namespace StandartBehaviors.Strongmen.Enemies.StaticEnemy
{
    [GenerateBooster]
    public class StaticEnemyBehaviorSharedOptions : BasicPrefabBehaviorOptions<StaticEnemyBehaviorInternalOptions>
    {
        public bool AllowFire { get; set; }

        public override void OnSynchronizeOptions(IPrefabContext context)
        {
            // The knife may be unset, in which case AllowFire has no effect.
            if (this.InternalOptions.Knife != null)
            {
                InternalOptions.Knife.Visible = AllowFire;
            }
        }
    }

    [GenerateBooster]
    public class StaticEnemyBehaviorInternalOptions : EnemyBehaviorInternalOptionsBase, IEnemyBehaviorOptionsDamageReciever, IEnemyBehaviorOptionsAttackRadius, IEnemyBehaviorOptionsMelee, IEnemyBehaviorOptionsRanged, IEnemyBehaviorDefeatFadeDuration, IEnemyBehaviorDefeatZOffset
    {
        public bool IgnoreTransitions { get; set; }

        [MoonTypeEditor("CustomVisualObject"), MoonTypeConverter("CustomObject"), MoonNativeData(typeof(StandartBehaviors.Strongmen.Enemies.StaticEnemy.RangedAmmoOptions))]
        public VisualObject Knife { get; set; }

        [MoonTypeEditor("CustomVisualObject"), MoonNativeData(typeof(StandartBehaviors.Strongmen.Enemies.StaticEnemy.StaticEnemySkeletonOptions))]
        public Skeleton Skeleton { get; set; }
        
        [MoonTypeEditor("CustomVisualObject"), MoonTypeConverter("CustomObject")]
        public Dummy SoundSourceAttack { get; set; }

        [MoonTypeConverter("CustomObject"), MoonTypeEditor("CustomVisualObject")]
        public Dummy SoundSourceFire { get; set; }

        [MoonTypeEditor("CustomVisualObject"), MoonTypeConverter("CustomObject")]
        public Dummy SoundSourceDefeat { get; set; }

        [MoonTypeEditor("CustomVisualObject"), MoonTypeConverter("CustomObject")]
        public Dummy SoundSourceGetReadytoBattle { get; set; }

        [MoonTypeEditor("CustomVisualObject"), MoonTypeConverter("CustomObject")]
        public Dummy SoundSourceGetReadytoBattle1 { get; set; }

        /// <summary>
        /// With no default this starts at 0, so an attack hits only when the enemy's position lies
        /// within the attack's own radius.
        /// </summary>
        public float DamageRecieverRadius { get; set; }

        public float AttackRadius { get; set; }

        /// <summary>
        /// EnemyBehaviorBase adds a ranged sensor of this radius only when it is above 0, so left
        /// at 0 the enemy has none; MeleeSensorRadius works the same way for the melee sensor.
        /// </summary>
        public float RangedSensorRadius { get; set; }

        public float MeleeSensorRadius { get; set; }

        public float DefeatFadeDuration { get; set; }

        public float DefeatZOffset { get; set; }
    }
}
