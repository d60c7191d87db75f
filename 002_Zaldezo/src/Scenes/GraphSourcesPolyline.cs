/*
 * One source polyline; AddProjection replaces Points with a longer array.
 */
using Moon.Framework.Mathematics;

namespace Zaldezo.Scenes
{
	public class GraphSourcesPolyline
	{
		public Vector[] Points { get; set; }
	}
}
