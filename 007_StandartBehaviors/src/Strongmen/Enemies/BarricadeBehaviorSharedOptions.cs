/*
 * Options of the barricade behaviour: the shared class binds the internal options, which the
 * behaviour reads at load for its hit count, block size, sounds and fade time.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Entities;

namespace StandartBehaviors.Strongmen.Enemies
{
    [GenerateBooster]
    public class BarricadeBehaviorSharedOptions : BasicPrefabBehaviorOptions<BarricadeBehaviorInternalOptions>
    {
    }

    [GenerateBooster]
    public class BarricadeBehaviorInternalOptions : EnemyBehaviorInternalOptionsBase, IEnemyBehaviorOptionsDamageReciever, IEnemyBehaviorDefeatFadeDuration
    {
        /// <summary>
        /// Player attacks it takes before it breaks.
        /// </summary>
        [MoonDefaultValue("3")]
        public int Hits { get; set; }

        /// <summary>
        /// Size of the block that stops the player, about the barricade's position.
        /// </summary>
        [MoonDefaultValue("60")]
        public float Width { get; set; }

        /// <summary>
        /// The block spans half of Width and half of Height to each side.
        /// </summary>
        [MoonDefaultValue("120")]
        public float Height { get; set; }

        /// <summary>
        /// A player's circle attack reaches the barricade when the barricade's position lies within
        /// the attack radius plus this value of the attack's centre.
        /// </summary>
        [MoonDefaultValue("60")]
        public float DamageRecieverRadius { get; set; }

        [MoonDefaultValue("0.5")]
        public float DefeatFadeDuration { get; set; }

        [MoonTypeEditor("CustomVisualObject"), MoonTypeConverter("CustomObject")]
        public Dummy SoundSourceDamage { get; set; }

        /// <summary>
        /// These dummies become sound sources at load: the damage one plays on hits that leave the
        /// barricade standing, the defeat one on the breaking hit.
        /// </summary>
        [MoonTypeEditor("CustomVisualObject"), MoonTypeConverter("CustomObject")]
        public Dummy SoundSourceDefeat { get; set; }
    }
}
