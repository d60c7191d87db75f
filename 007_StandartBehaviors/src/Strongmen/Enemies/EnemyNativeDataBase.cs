using Moon.Framework.Objects.Behaviors;

namespace StandartBehaviors.Strongmen
{
    /// <summary>
    /// Base of the data models carried by enemies' skeletons (animation names and so on).
    /// </summary>
    public class EnemyNativeDataBase : BasicNativeDataModel
    {
    }
}
