using Microsoft.Xna.Framework;

namespace Platformer
{
    struct Circle
    {
        public Vector2 Center;
        public float Radius;

        public Circle(Vector2 position, float radius)
        {
            Center = position;
            Radius = radius;
        }

        /// <summary>
        /// Whether the rectangle's nearest point to the centre lies inside the circle.
        /// </summary>
        public bool Intersects(Rectangle rectangle)
        {
            Vector2 nearest = new Vector2(
                MathHelper.Clamp(Center.X, rectangle.Left, rectangle.Right),
                MathHelper.Clamp(Center.Y, rectangle.Top, rectangle.Bottom));

            return Vector2.DistanceSquared(Center, nearest) < Radius * Radius;
        }
    }
}
