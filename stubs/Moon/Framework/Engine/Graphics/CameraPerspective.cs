// Stand-in for the Moon engine's applied camera: maps between scene and viewport coordinates
// (viewport origin at its centre on the camera, one unit a pixel).
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Engine.Graphics
{
	public class CameraPerspective
	{
		public CameraPerspective(Camera camera, float viewPortWidth, float viewPortHeight)
		{
			Camera = camera;
			ViewPortWidth = viewPortWidth;
			ViewPortHeight = viewPortHeight;
		}

		public Camera Camera { get; }

		public float ViewPortWidth { get; }

		public float ViewPortHeight { get; }

		/// <summary>
		/// The part of the scene the viewport shows.
		/// </summary>
		public Mathematics.Geometry.Bounds GetBoundsProjection()
		{
			var min = ViewPortToScene(Vector.Empty);
			return new Mathematics.Geometry.Bounds(min.x, min.y, ViewPortWidth, ViewPortHeight);
		}

		public Vector SceneToViewPort(Vector point)
		{
			var origin = Camera?.AbsolutePosition ?? Vector.Empty;
			return new Vector(point.x - origin.x + ViewPortWidth / 2, point.y - origin.y + ViewPortHeight / 2, 0);
		}

		public Vector ViewPortToScene(Vector point)
		{
			var origin = Camera?.AbsolutePosition ?? Vector.Empty;
			return new Vector(point.x + origin.x - ViewPortWidth / 2, point.y + origin.y - ViewPortHeight / 2, point.z);
		}
	}
}
