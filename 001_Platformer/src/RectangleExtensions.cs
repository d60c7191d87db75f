using System;
using Microsoft.Xna.Framework;

namespace Platformer
{
    static class RectangleExtensions
    {
        public static Vector2 GetBottomCenter(this Rectangle rect)
        {
            return new Vector2(rect.X + rect.Width / 2.0f, rect.Bottom);
        }

        /// <summary>
        /// How far rectA must move to stop overlapping rectB, signed, on each axis; Zero when they
        /// don't overlap.
        /// </summary>
        public static Vector2 GetIntersectionDepth(this Rectangle rectA, Rectangle rectB)
        {
            float halfWidthA = rectA.Width / 2.0f;
            float halfHeightA = rectA.Height / 2.0f;
            float halfWidthB = rectB.Width / 2.0f;
            float halfHeightB = rectB.Height / 2.0f;

            float dx = (rectA.Left + halfWidthA) - (rectB.Left + halfWidthB);
            float dy = (rectA.Top + halfHeightA) - (rectB.Top + halfHeightB);
            float minX = halfWidthA + halfWidthB;
            float minY = halfHeightA + halfHeightB;

            if (Math.Abs(dx) >= minX || Math.Abs(dy) >= minY)
                return Vector2.Zero;

            return new Vector2(dx > 0 ? minX - dx : -minX - dx, dy > 0 ? minY - dy : -minY - dy);
        }

        /// <summary>
        /// Whether any pixel is opaque in both images where the rectangles overlap. Each array
        /// holds its rectangle's pixels, row by row.
        /// </summary>
        public static bool IntersectPixels(Rectangle rectangleA, Color[] dataA, Rectangle rectangleB, Color[] dataB)
        {
            int top = Math.Max(rectangleA.Top, rectangleB.Top);
            int bottom = Math.Min(rectangleA.Bottom, rectangleB.Bottom);
            int left = Math.Max(rectangleA.Left, rectangleB.Left);
            int right = Math.Min(rectangleA.Right, rectangleB.Right);

            for (int y = top; y < bottom; y++)
            {
                for (int x = left; x < right; x++)
                {
                    Color colorA = dataA[(x - rectangleA.Left) + (y - rectangleA.Top) * rectangleA.Width];
                    Color colorB = dataB[(x - rectangleB.Left) + (y - rectangleB.Top) * rectangleB.Width];

                    if (colorA.A != 0 && colorB.A != 0)
                        return true;
                }
            }

            return false;
        }
    }
}
