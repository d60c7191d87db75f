// Stand-in for the Moon engine's fixture helpers, in their static form.
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;
using Moon.Framework.Physics.Portable;

namespace Moon.Framework.Objects.Models.Components.Physics
{
	public static class SensorComponentExtensions
	{
		public static Fixture AddCircleFixture(VisualObject item, string name, Vector position, float radius, ObjectCategory category, ObjectCategory mask)
		{
			return item.AddCircleFixture(name, position, radius, category, mask);
		}
	}
}
