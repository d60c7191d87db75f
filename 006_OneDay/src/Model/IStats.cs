/*
 * Six point strings, one per stat, parsed by GetPoints into answer deltas.
 */
namespace OneDay.Model
{
    public interface IStats
    {
        string Partner { get; }
        string Classmates { get; }
        string Parents { get; }
        string Friends { get; }
        string Studies { get; }
        string Money { get; }
    }
}
