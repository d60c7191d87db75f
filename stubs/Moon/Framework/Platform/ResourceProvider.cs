// Stand-in for the Moon engine's resource provider: where the game's content is read from.
using Android.Content;

namespace Moon.Framework.Platform
{
	public class ResourceProvider
	{
		public static ResourceProvider Instance { get; } = new ResourceProvider();

		public string Source { get; private set; }

		public void ReopenAssets(Context context)
		{
			Source = "assets of " + context.PackageName;
		}

		public void ReopenObb(string path)
		{
			Source = path;
		}
	}
}
