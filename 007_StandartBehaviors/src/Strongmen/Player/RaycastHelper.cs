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
        /// Front distance checked ahead of the position (behind it when reversed).
        /// </summary>
        public const float FrontDistance = 50;

        /// <summary>
        /// The first point along the ray inside a fixture of <paramref name="category"/>.
        /// </summary>
        public static Vector? Cast(MoonWorld world, ObjectCategory category, Vector from, Vector direction, out ObjectCategory hitCategory)
        {
            var fixtures = world.Fixtures.Where(f => !f.IsSensor && (f.Category & category) != 0).ToArray();
            for (var i = 0; i <= Steps; i++)
            {
                var point = from + direction * (i / (float)Steps);
                var hit = fixtures.FirstOrDefault(f => f.Contains(point));
                if (hit != null)
                {
                    hitCategory = hit.Category;
                    return point;
                }
            }
            hitCategory = ObjectCategory.None;
            return null;
        }

        public static bool GetFrontCollisions(MoonWorld world, Vector position, bool reverseDirection, ObjectCategory category)
        {
            var direction = Vector.AxisX * (reverseDirection ? -FrontDistance : FrontDistance);
            return Cast(world, category, position, direction, out _) != null;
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
