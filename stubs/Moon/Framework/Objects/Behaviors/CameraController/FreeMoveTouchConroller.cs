// Stand-in for the Moon engine's touch control that drags the camera: it keeps its input switch and
// the enablers that vote on it; no touch reaches it here.
using System.Collections.Generic;
using Moon.Framework.Objects.Models.Abstracts;

namespace Moon.Framework.Objects.Behaviors.CameraController
{
	public class FreeMoveTouchConroller : ICameraTouchController
	{
		private readonly List<IInputEnabler> _enablers = new List<IInputEnabler>();

		public FreeMoveTouchConroller(ICameraController controller, Camera camera)
		{
		}

		public bool InputEnabled { get; set; } = true;

		public void AddInputEnabler(IInputEnabler value)
		{
			if (!_enablers.Contains(value))
				_enablers.Add(value);
		}

		public void RemoveInputEnabler(IInputEnabler value)
		{
			_enablers.Remove(value);
		}
	}
}
