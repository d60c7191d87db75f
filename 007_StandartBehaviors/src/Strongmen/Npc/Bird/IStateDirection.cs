/*
 * Exposes one read-write float direction, so callers can change it without knowing the concrete
 * type.
 */
namespace StandartBehaviors.Strongmen.Npc.Bird
{
    public interface IStateDirection
    {
        float Direction { get; set; }
    }
}
