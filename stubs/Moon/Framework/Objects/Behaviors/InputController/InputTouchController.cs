// Stand-in for the Moon engine's touch input of a scene: it counts the time of the frames it is updated in (touches reach the scene through BasicScene.Motion).
namespace Moon.Framework.Objects.Behaviors.InputController
{
	public class InputTouchController
	{
		public IInputTouchDelegate Delegate { get; set; }

		public float Time { get; private set; }

		public void Update(float time)
		{
			Time += time;
		}
	}
}
