// Stand-in for the Moon engine's object transform: position, scale and rotation about Z.
using Moon.Framework.Mathematics;

namespace Moon.Framework.Objects.Models.Components.Transformations
{
	/// <summary>
	/// Keeps position, scale (starting at 1, 1, 1) and Z rotation; GetMatrix multiplies scaling,
	/// rotation, then translation.
	/// </summary>
	public class Transformation
	{
		public Vector Position;
		public Vector Scale = new Vector(1, 1, 1);
		public float Rotation;

		public float PositionX
		{
			get => Position.x;
			set => Position.x = value;
		}

		public float PositionY
		{
			get => Position.y;
			set => Position.y = value;
		}

		public float PositionZ
		{
			get => Position.z;
			set => Position.z = value;
		}

		public float ScaleX
		{
			get => Scale.x;
			set => Scale.x = value;
		}

		public float ScaleY
		{
			get => Scale.y;
			set => Scale.y = value;
		}

		public Matrix GetMatrix()
		{
			return Matrix.CreateScaling(Scale.x, Scale.y, Scale.z) * Matrix.CreateRotationZ(Rotation) * Matrix.CreateTranslate(Position);
		}
	}
}
