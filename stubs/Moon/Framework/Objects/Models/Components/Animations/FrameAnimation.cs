// Stand-in for the Moon engine's frame-by-frame animation.
namespace Moon.Framework.Objects.Models.Components.Animations
{
	public class FrameAnimation : BasicAnimation
	{
		public bool OnePage { get; private set; }

		public void HasOnePage()
		{
			OnePage = true;
		}
	}
}
