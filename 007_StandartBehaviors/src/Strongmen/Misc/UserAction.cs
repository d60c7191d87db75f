/*
 * Byte-backed enum for two tap kinds: LeftTap is 0, RightTap is 1.
 */
namespace StandartBehaviors.Strongmen.Misc
{
    public enum UserAction : byte
    {
        LeftTap,
        RightTap,
    }
}
