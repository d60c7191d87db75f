using Moon.Framework.Objects.Models.Abstracts;

namespace StandartBehaviors.Strongmen
{
    /// <summary>
    /// Base of the enemies' internal options; each adds the radius contracts it uses.
    /// </summary>
    public class EnemyBehaviorInternalOptionsBase : PrefabInternalOptions
    {
    }
}
