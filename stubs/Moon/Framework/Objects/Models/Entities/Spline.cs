// Stand-in for the Moon engine's spline object: a polyline of points.
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Models.Entities
{
	public class Spline : VisualObject
	{
	}
}
