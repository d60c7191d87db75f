// Stand-in for the Moon engine's switch of a behaviour's animation controller, as scripts flip it.
namespace Moon.Framework.Objects.Models.Scripting
{
	public interface IAnimationControllerEnabled
	{
		bool AnimationControllerEnabled { get; set; }
	}
}
