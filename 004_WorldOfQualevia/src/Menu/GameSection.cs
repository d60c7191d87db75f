/*
 * Serializable description of one game section: a TOD string, a path to an emblem object, a title
 * and a path to a background object. All four properties are get-only, and nothing here reads or
 * checks them.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Objects.Models.Entities.CustomObjects.Gui.UIControl;
using Moon.Framework.Objects.Models.Scenes;
using Moon.Framework.Objects.Models.Scripting;
using Moon.Framework.Objects.Models.Scripts;
using Moon.Framework.Script.NativeExecutor.GraphsModels.GraphNodes;
using Moon.Framework.Engine.StaticSerialization;
using Moon.Framework.Mathematics;
using Moon.Framework.Platform;
using Moon.Framework.Platform.Input;
using Moon.Framework.Utilities;

namespace WorldOfQualevia.Menu
{
    [GenerateBooster]
    public class GameSection
    {
        public string TOD { get; }

        [MoonTypeEditor("VisualObjectPath")]
        public string emblem { get; }

        public string title { get; }

        [MoonTypeEditor("VisualObjectPath")]
        public string background { get; }
    }
}
