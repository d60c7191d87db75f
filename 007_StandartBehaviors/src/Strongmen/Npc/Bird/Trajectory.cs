/*
 * Byte-backed enum with two trajectory choices; Seagull, value 0, is the default.
 */
namespace StandartBehaviors.Strongmen.Npc.Bird
{
    public enum Trajectory : byte
    {
        Seagull,
        Bat,
    }
}
