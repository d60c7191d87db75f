/*
 * Draws dots along a polyline path into one mesh, rebuilding every quad on each Update while shown
 * and leaving out dots within the distance the player has walked. SetPath copies the path and
 * resets that distance, UpdatePlayerPosition sets it, and Show and Hide switch drawing; Load must
 * set the mesh first.
 */
using System.Collections.Generic;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Platform.Rendering;

namespace Zaldezo.PlayersIndicators
{
	/// <summary>
	/// Dots along the way a player walks, one every DotStep units; the dots behind the player go.
	/// </summary>
	public class PathVisualizer
	{
		private const float DotStep = 30;
		private const float DotSize = 6;
		private Mesh2D _mesh;
		private List<Vector> _path = new List<Vector>();
		private float _walked;
		private bool _shown;

		public IndicatorConfig Config { get; } = new IndicatorConfig();

		public void Load(Mesh2D mesh)
		{
			_mesh = mesh;
			_mesh.Visible = false;
		}

		public void SetPath(List<Vector> path)
		{
			_path = new List<Vector>(path);
			_walked = 0;
		}

		/// <summary>
		/// How far along the path the player has come.
		/// </summary>
		public void UpdatePlayerPosition(float wayDistance)
		{
			_walked = wayDistance;
		}

		public void Show()
		{
			_shown = true;
			if (_mesh != null)
				_mesh.Visible = true;
		}

		public void Hide()
		{
			_shown = false;
			if (_mesh != null)
				_mesh.Visible = false;
		}

		public void Update(float time)
		{
			if (_mesh == null || !_shown)
				return;
			var quads = new List<RenderVertexModel>();
			var color = Color.White.Value;
			float distance = 0;
			for (int i = 1; i < _path.Count; i++)
			{
				var from = _path[i - 1];
				var length = (_path[i] - from).GetLengthXY();
				// Starts each segment so dots stay DotStep apart across corners, and the path's
				// first point gets none. With segments of 50 and 40, the first gets a dot at 30;
				// then distance is 50, so d starts at 30 - 50 % 30 = 10, a dot at 60 along the
				// whole path.
				for (var d = DotStep - distance % DotStep; d <= length; d += DotStep)
				{
					// Dots at or behind the walked distance are dropped: with _walked at 45, the
					// dot at 30 goes and the one at 60 stays.
					if (distance + d <= _walked)
						continue;
					var p = Vector.Lerp(from, _path[i], d / length) + new Vector(0, Config.YOffset);
					quads.Add(new RenderVertexModel(p + new Vector(-DotSize, -DotSize), color, 0, 1));
					quads.Add(new RenderVertexModel(p + new Vector(-DotSize, DotSize), color, 0, 0));
					quads.Add(new RenderVertexModel(p + new Vector(DotSize, DotSize), color, 1, 0));
					quads.Add(new RenderVertexModel(p + new Vector(DotSize, -DotSize), color, 1, 1));
				}
				distance += length;
			}
			_mesh.SetMeshData(quads.ToArray(), Moon.Framework.Engine.Graphics.Batcher.Indexer.Quads.CreateIndices(quads.Count));
		}
	}
}
