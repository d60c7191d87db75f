using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Physics.Portable;

namespace StandartBehaviors.Strongmen
{
    /// <summary>
    /// Ray casts against the fixtures of given categories, walked in small steps.
    /// </summary>
    public static class RaycastHelper
    {
        private const int Steps = 200;

        /// <summary>
        /// Front distance checked ahead of the position (behind it when reversed), at FrontHeight
        /// above it so that the ground under the feet is not taken for a wall.
        /// </summary>
        public const float FrontDistance = 50;

        public const float FrontHeight = 50;

        /// <summary>
        /// The first point along the ray inside a fixture of <paramref name="category"/>; as with
        /// physics ray casts, a fixture that holds the start of the ray is not hit.
        /// </summary>
        public static Vector? Cast(MoonWorld world, ObjectCategory category, Vector from, Vector direction, out ObjectCategory hitCategory)
        {
            var fixtures = world.Fixtures.Where(f => !f.IsSensor && (f.Category & category) != 0 && !f.Contains(from)).ToArray();
            for (var i = 0; i <= Steps; i++)
            {
                var point = from + direction * (i / (float)Steps);
                var hit = fixtures.FirstOrDefault(f => f.Contains(point));
                if (hit != null)
                {
                    hitCategory = hit.Category;
                    return Refine(hit, from + direction * ((i - 1) / (float)Steps), point);
                }
            }
            hitCategory = ObjectCategory.None;
            return null;
        }

        /// <summary>
        /// Narrows the step from <paramref name="outside"/> to <paramref name="inside"/> down to
        /// the fixture's edge.
        /// </summary>
        private static Vector Refine(MoonFixture fixture, Vector outside, Vector inside)
        {
            for (var i = 0; i < 12; i++)
            {
                var middle = (outside + inside) / 2;
                if (fixture.Contains(middle))
                    inside = middle;
                else
                    outside = middle;
            }
            return inside;
        }

        public static bool GetFrontCollisions(MoonWorld world, Vector position, bool reverseDirection, ObjectCategory category)
        {
            var direction = Vector.AxisX * (reverseDirection ? -FrontDistance : FrontDistance);
            return Cast(world, category, position + Vector.AxisY * FrontHeight, direction, out _) != null;
        }

        /// <summary>
        /// Height of the first ceiling along <paramref name="direction"/>, or the ray's end.
        /// </summary>
        public static float RaycastTop(MoonWorld world, ObjectCategory category, Vector from, Vector direction)
        {
            return (Cast(world, category, from, direction, out _) ?? from + direction).y;
        }

        /// <summary>
        /// Height of the first ground along <paramref name="direction"/>, or
        /// <paramref name="defaultValue"/>.
        /// </summary>
        public static float RaycastBottom(MoonWorld world, ObjectCategory category, Vector from, Vector direction, out ObjectCategory hitCategory, float defaultValue)
        {
            return Cast(world, category, from, direction, out hitCategory)?.y ?? defaultValue;
        }

        /// <summary>
        /// Puts the caster's shadow on the ground below it, hidden when there is none.
        /// </summary>
        public static void UpdateShadow(IShadowCaster caster)
        {
            var shadow = caster.ShadowMesh;
            var world = shadow?.Scene?.GetWorld();
            if (world == null)
                return;
            var from = caster.CasterPosition + Vector.AxisY * caster.CenterOffset;
            var ground = Cast(world, ObjectCategory.Ground | ObjectCategory.Platform, from, Vector.AxisY * -1000, out _);
            shadow.Visible = ground != null;
            if (ground != null)
                shadow.AbsolutePosition = ground.Value + Vector.AxisY * caster.ShadowOffset;
        }
    }
}
