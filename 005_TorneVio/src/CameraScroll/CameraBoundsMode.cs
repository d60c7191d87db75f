/*
 * Selects whether scroll limits are inset by half the camera's width.
 */
namespace TorneVio.CameraScroll
{
    public enum CameraBoundsMode
    {
        CameraBounds,
        CameraPosition
    }
}
