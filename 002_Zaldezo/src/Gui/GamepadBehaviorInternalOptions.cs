/*
 * Editable gamepad settings: the background and stick controls it drives, the capture Radius
 * around its centre, and Sensivity, which scales a touch offset into Direction.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scripting;

namespace Zaldezo.Gui
{
    [GenerateBooster]
    public class GamepadBehaviorInternalOptions : PrefabInternalOptions
    {
        [MoonTypeConverter("CustomObject")]
        [MoonTypeEditor("CustomVisualObject")]
        public VisualControl Background { get; set; }

        [MoonTypeConverter("CustomObject")]
        [MoonTypeEditor("CustomVisualObject")]
        public VisualControl Stick { get; set; }

        public float Radius { get; set; }

        public float Sensivity { get; set; }
    }
}
