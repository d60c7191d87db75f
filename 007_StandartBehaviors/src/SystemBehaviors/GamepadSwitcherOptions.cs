/*
 * Options for GamepadSwitcher: the event raised with ItemIndex and ItemName on focus change, and
 * whether moves follow list order.
 */
using Moon.Framework.Core;
using Moon.Framework.Engine.StaticSerialization;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Events;

namespace StandartBehaviors.SystemBehaviors
{
    [GenerateBooster]
    public class GamepadSwitcherOptions : BehaviorOptions
    {
        [MoonUrl]
        public Event FocusChanged { get; set; }
        public bool UseOrder { get; set; }
    }
}
