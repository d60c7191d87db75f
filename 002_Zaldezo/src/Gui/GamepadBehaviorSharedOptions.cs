/*
 * GamepadBehavior reaches its settings through InternalOptions of this type. Synchronizing options
 * performs no work here.
 */
using Moon.Framework.Core;
using Moon.Framework.Objects;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Objects.Models.Scripting;

namespace Zaldezo.Gui
{
    [GenerateBooster]
    public class GamepadBehaviorSharedOptions : PrefabBehaviorOptions<GamepadBehaviorInternalOptions>
    {
        public override void OnSynchronizeOptions(IPrefabContext context)
        {
        }
    }
}
