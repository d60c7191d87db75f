/*
 * Holds the editor-configurable settings for the score screen. The shared options class only wraps
 * the internal options type for the prefab system, and the internal class holds the start event,
 * the buttons, the star sprites, the texts, the sound objects and the animation values that
 * GuiScoreBehavior reads. The attributes let object references be edited and converted as custom
 * visual objects.
 */
namespace StandartBehaviors.Strongmen.Gui
{
    using Moon.Framework.Core;
    using Moon.Framework.Engine.StaticSerialization;
    using Moon.Framework.Objects.Behaviors;
    using Moon.Framework.Objects.Models.Abstracts;
    using Moon.Framework.Objects.Models.Entities;
    using Moon.Framework.Objects.Models.Events;

    [GenerateBooster]
    public class GuiScoreBehaviorSharedOptios : BasicPrefabBehaviorOptions<GuiScoreBehaviorInternalOptions>
    {

    }

    [GenerateBooster]
    public class GuiScoreBehaviorInternalOptions : PrefabInternalOptions
    {
        /// <summary>
        /// GuiScoreBehavior raises and awaits this event before it hides the stars and calculates
        /// the score.
        /// </summary>
        [MoonUrl]
        public Event OnStart { get; set; }

        [MoonTypeConverter("CustomObject")]
        [MoonTypeEditor("CustomVisualObject")]
        public VisualObject Button1 { get; set; }

        [MoonTypeConverter("CustomObject")]
        [MoonTypeEditor("CustomVisualObject")]
        public VisualObject Button2 { get; set; }

        [MoonTypeConverter("CustomObject")]
        [MoonTypeEditor("CustomVisualObject")]
        public VisualObject Button3 { get; set; }

        /// <summary>
        /// Star0 to Star2 and CoinText are used without null checks, so they must be assigned;
        /// Star0 also supplies the resting scale for all three stars.
        /// </summary>
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public SpriteItem Star0 { get; set; }

        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public SpriteItem Star1 { get; set; }

        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public SpriteItem Star2 { get; set; }

        [MoonTypeConverter("CustomObject")]
        [MoonTypeEditor("CustomVisualObject")]
        public TextItem CoinText { get; set; }

        [MoonTypeConverter("CustomObject")]
        [MoonTypeEditor("CustomVisualObject")]
        public TextItem LevelName { get; set; }

        /// <summary>
        /// Passed to SoundSourceFactory to create the score-fill sound; SoundStar is used the same
        /// way for the star sound.
        /// </summary>
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public Dummy SoundFillScore { get; set; }

        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public Dummy SoundStar { get; set; }

        /// <summary>
        /// Name of the package variable whose value is shown as the level title.
        /// </summary>
        public string VariableLevelName { get; set; }

        
        /// <summary>
        /// Passed as the velocity argument to the coin counter's Start.
        /// </summary>
        public float CoinsAnimationVelocity { get; set; }
        public float TimeAnimationVelocity { get; set; }
        public float LengtAnimationVelocity { get; set; }
        public float CaloriesAnimationVelocity { get; set; }
        public float HeartbeatsAnimationVelocity { get; set; }
        
        /// <summary>
        /// Duration given to each star's scale animation.
        /// </summary>
        public float StarsAnimationTime { get; set; }
    }
}
