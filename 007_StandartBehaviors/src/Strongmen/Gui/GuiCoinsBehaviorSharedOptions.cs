/*
 * Declares the editor options for the coin counter: the shared options only wrap the internal
 * ones, which point at the TextItem showing the count and the VisualObject whose position is
 * broadcast.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;

namespace StandartBehaviors.Strongmen.Gui
{
    [GenerateBooster]
    public class GuiCoinsBehaviorSharedOptions : BasicPrefabBehaviorOptions<GuiCoinsBehaviorInternalOptions>
    {
    }
    
    [GenerateBooster]
    public class GuiCoinsBehaviorInternalOptions : PrefabInternalOptions
    {
        [MoonTypeConverter("CustomObject")]
        [MoonTypeEditor("CustomVisualObject")]
        public TextItem Text { get; set; }

        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public VisualObject Image { get; set; }
    }
}
