// Stand-in for the Moon engine's camera: position, bounds and the object it follows.
namespace Moon.Framework.Objects.Models.Abstracts
{
	public class Camera : VisualObject
	{
	}
}
