/*
 * Declares the editor options for the lives display: three SpriteItem references, where Live0
 * stays filled longest and Live2 empties first as health drops, each needing an empty image as its
 * first component and a filled one as its second.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;

namespace StandartBehaviors.Strongmen.Gui
{
    [GenerateBooster]
    public class GuiLivesBehaviorSharedOptions : BasicPrefabBehaviorOptions<GuiLivesBehaviorInternalOptions>
    {
    }
    
    [GenerateBooster]
    public class GuiLivesBehaviorInternalOptions : PrefabInternalOptions
    {
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public SpriteItem Live0 { get; set; }
        
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public SpriteItem Live1 { get; set; }
        
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public SpriteItem Live2 { get; set; }
    }
}
