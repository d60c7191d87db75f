// Stand-in for the Moon engine's mesh grid: a grid of coloured vertices over a mesh sprite's
// rectangle, cleared to one colour; a brush dab moves the alpha of the vertices under it away from
// the cleared alpha (erasing when the grid was cleared opaque, painting when it was cleared clear).
using System.Linq;
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Entities;
using Moon.Framework.Platform.Rendering;

namespace Moon.Framework.Objects.Behaviors.MeshGrid
{
	public class MeshGridBehavior
	{
		private const int Cells = 32;
		private readonly MeshSpriteItem _sprite;
		private readonly RenderVertexModel[] _vertices = new RenderVertexModel[(Cells + 1) * (Cells + 1)];
		private byte _clearAlpha;

		public MeshGridBehavior(MeshSpriteItem sprite)
		{
			_sprite = sprite;
			for (var row = 0; row <= Cells; row++)
			{
				for (var column = 0; column <= Cells; column++)
				{
					var u = (float)column / Cells;
					var v = (float)row / Cells;
					_vertices[row * (Cells + 1) + column] = new RenderVertexModel((u - 0.5f) * sprite.Width, (0.5f - v) * sprite.Height, 0, Color.White.Value, u, v);
				}
			}
		}

		public RenderVertexModel[] Vertices => _vertices;

		public void Clear(Color color)
		{
			_clearAlpha = color.A;
			for (var i = 0; i < _vertices.Length; i++)
				_vertices[i].Color = color.Value;
		}

		/// <summary>
		/// One dab: each vertex within the brush's radius moves its alpha away from the cleared alpha
		/// by the brush's strength there.
		/// </summary>
		public void Apply(MeshGridBrushInstance dab)
		{
			var transform = _sprite.GetFullTransform();
			var radius = dab.Brush.Radius;
			var target = _clearAlpha < 128 ? 255 : 0;
			for (var i = 0; i < _vertices.Length; i++)
			{
				var position = transform.Transform(_vertices[i].Position);
				var distance = MathF.Sqrt((position.x - dab.Position.x) * (position.x - dab.Position.x) + (position.y - dab.Position.y) * (position.y - dab.Position.y));
				if (radius <= 0 || distance > radius)
					continue;
				var strength = MathF.Saturate(dab.Brush.Hardness + (1 - dab.Brush.Hardness) * (1 - distance / radius));
				var color = new Color(_vertices[i].Color);
				var alpha = color.A + (target - color.A) * strength;
				var moved = target > color.A ? System.Math.Max(color.A, alpha) : System.Math.Min(color.A, alpha);
				_vertices[i].Color = new Color(color, (byte)System.Math.Round(moved)).Value;
			}
		}

		/// <summary>
		/// The share (0 to 1) of vertices whose alpha is more than <paramref name="threshold"/> (of
		/// 255) away from the cleared alpha.
		/// </summary>
		public float CalcAlphaPercent(int threshold)
		{
			return (float)_vertices.Count(v => System.Math.Abs(new Color(v.Color).A - _clearAlpha) > threshold) / _vertices.Length;
		}

		/// <summary>
		/// Puts the grid on the sprite as its mesh.
		/// </summary>
		public void ApplyMesh()
		{
			_sprite.OverrideMesh = new[] { _vertices.ToArray() };
		}
	}
}
