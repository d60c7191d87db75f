/*
 * Int-backed enum with three terrain idle modes; None, value 0, is the default.
 */
namespace StandartBehaviors.SystemBehaviors
{
    public enum TerrainFillIdleMode
    {
        None,
        Alpha,
        Deformation,
    }
}
