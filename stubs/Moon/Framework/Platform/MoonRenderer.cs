// Stand-in for the Moon engine's OpenGL renderer: loaded once the view has a surface; it draws nothing.
namespace Moon.Framework.Platform
{
	public class MoonRenderer
	{
		public bool IsLoaded { get; private set; }

		public void Load(int width, int height)
		{
			IsLoaded = true;
		}
	}
}
