// Stand-in for the Moon engine's recognised gestures.
namespace Moon.Framework.Objects.Models.Scripting
{
	public enum Gestures
	{
		LEFT,
		RIGHT,
		UP
	}
}
