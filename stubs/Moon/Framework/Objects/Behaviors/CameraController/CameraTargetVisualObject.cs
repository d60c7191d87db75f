// Stand-in for the Moon engine's camera target that follows an object.
using Moon.Framework.Mathematics;
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Behaviors.CameraController
{
	public class CameraTargetVisualObject : ICameraTarget
	{
		private Vector? _last;

		public VisualObject Entity { get; set; }

		public Vector[] GetPositions()
		{
			return new[] { Entity.AbsolutePosition };
		}

		public bool IsMoving
		{
			get
			{
				var moving = _last.HasValue && !Vector.EqualXY(_last.Value, Entity.AbsolutePosition);
				_last = Entity.AbsolutePosition;
				return moving;
			}
		}
	}
}
