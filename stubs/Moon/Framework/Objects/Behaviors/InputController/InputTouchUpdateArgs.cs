// Stand-in for the Moon engine's per-frame arguments of the touch input.
namespace Moon.Framework.Objects.Behaviors.InputController
{
	public class InputTouchUpdateArgs
	{
		public float Time { get; set; }
	}
}
