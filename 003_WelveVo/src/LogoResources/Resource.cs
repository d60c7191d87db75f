/*
 * Holds static vertex and index arrays for solid drawing; the empty static constructor leaves both
 * null until assigned.
 */
using Moon.Framework.Engine.Graphics;
using Moon.Framework.Objects;

namespace LogoResources
{
    public static class Resource
    {
        public static GraphicsCanvas.SolidVertex[] Vertices;
        public static short[] Indices;

        static Resource()
        {
        }
    }
}
