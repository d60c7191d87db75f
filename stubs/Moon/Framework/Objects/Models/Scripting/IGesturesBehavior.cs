// Stand-in for the Moon engine's gesture hook of a behaviour.
namespace Moon.Framework.Objects.Models.Scripting
{
	public interface IGesturesBehavior
	{
		void Gesture(GestureArgs e);
	}
}
