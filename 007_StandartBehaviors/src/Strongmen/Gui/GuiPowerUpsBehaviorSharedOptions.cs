/*
 * Holds the editor options for the power-up row: the template sprite cloned into each slot, and
 * SlotsStep, the X distance between neighbouring slots, which defaults to 50.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Behaviors;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;

namespace StandartBehaviors.Strongmen.Gui
{
    public class GuiPowerUpsBehaviorSharedOptions : BasicPrefabBehaviorOptions<GuiPowerUpsBehaviorInternalOptions>
    {
    }

    public class GuiPowerUpsBehaviorInternalOptions : PrefabInternalOptions
    {
        [MoonTypeEditor("CustomVisualObject")]
        [MoonTypeConverter("CustomObject")]
        public SpriteItem SlotBase { get; set; }

        private float _slotsStep = 50;

        public float SlotsStep
        {
            get => _slotsStep;
            set => _slotsStep = value;
        }
    }
}
