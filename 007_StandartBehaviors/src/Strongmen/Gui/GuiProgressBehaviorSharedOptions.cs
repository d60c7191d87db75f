/*
 * Declares the editor options for the progress display: the Spline whose vertices define the
 * track, the Indicator whose z depth is kept for both markers, and IndicatorEnemy, which is shown
 * only in frames that carry an enemy position event.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;

namespace StandartBehaviors.Strongmen.Gui
{
    [GenerateBooster]
    public class GuiProgressBehaviorSharedOptions : BasicPrefabBehaviorOptions<GuiProgressBehaviorInternalOptions>
    {
    }
    
    [GenerateBooster]
    public class GuiProgressBehaviorInternalOptions : PrefabInternalOptions
    {
        [MoonTypeConverter("CustomObject")]
        [MoonTypeEditor("CustomVisualObject")]
        public Spline Path { get; set; }

        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public VisualObject Indicator { get; set; }

        [MoonTypeConverter("CustomObject")]
        [MoonTypeEditor("CustomVisualObject")]
        public VisualObject IndicatorEnemy { get; set; }
    }
}
