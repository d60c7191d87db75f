/*
 * Enumerates four corner positions, from bottom-left round to bottom-right.
 */
namespace TorneVio
{
    public enum MagnetPosition
    {
        BottomLeft,
        TopLeft,
        TopRight,
        BottomRight
    }
}
