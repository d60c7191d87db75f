namespace TorneVio
{
    using Moon.Framework.Objects.Models.Abstracts;
    using Moon.Framework.Objects.Models.Scripting;

    /// <summary>
    /// Helpers shared by the scenes; as a behaviour it does nothing of its own.
    /// </summary>
    public class Common : Behavior<VisualObject>
    {
        /// <summary>
        /// The value a share <paramref name="t"/> of the way from <paramref name="a"/> to <paramref name="b"/>.
        /// </summary>
        public static float lerp(float a, float b, float t)
        {
            return a + (b - a) * t;
        }
    }
}
