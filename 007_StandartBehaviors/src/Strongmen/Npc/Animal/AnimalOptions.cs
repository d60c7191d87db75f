/*
 * Native data for an animal's animator, storing the run and idle animation names. When it is
 * created for a visual object, it fills each name from the first BasicAnimation component whose
 * name appears in the matching list of known names in Constants.
 */
namespace StandartBehaviors.Strongmen.Npc.Animal
{
    using System.Linq;
    using Moon.Framework.Core;
    using Moon.Framework.Objects.Behaviors;
    using Moon.Framework.Objects.Models.Abstracts;
    using Moon.Framework.Objects.Models.Components.Animations;

    [GenerateBooster]
    public class AnimalOptions : BasicNativeDataModel
    {
        [MoonTypeConverter("AnimationName")]
        public string AnimationRun { get; set; }

        [MoonTypeConverter("AnimationName")]
        public string AnimationIdle { get; set; }
        
        public override void OnCreate(VisualObject sender)
        {
            base.OnCreate(sender);

            var animations = sender.Components.OfType<BasicAnimation>().ToArray();
            // Component order decides the winner when several animations match the same list.
            var run = animations.FirstOrDefault(a => Constants.PossibleRunAnimationNames.Contains(a.Name));
            var stay = animations.FirstOrDefault(a => Constants.PossibleIdleAnimationNames.Contains(a.Name));

            // When nothing matches, the property keeps whatever value it already had.
            if (run != null) 
                this.AnimationRun = run.Name;

            if (stay != null)
                this.AnimationIdle = stay.Name;
        }
    }
}
