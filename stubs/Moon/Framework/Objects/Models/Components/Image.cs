// Stand-in for the Moon engine's image files: there is no network; a download only records the
// file name that the address would be saved under, and loading points the sprite image at it.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Moon.Framework.Objects.Models.Components
{
	public static class Image
	{
		public static Dictionary<string, string> Saved { get; } = new Dictionary<string, string>();

		public static Task StaticSaveFileFromUrl(string url, string fileName)
		{
			Saved[fileName] = url;
			return Task.CompletedTask;
		}

		public static void StaticLoad(SpriteImage image, string fileName)
		{
			image.Source = fileName;
		}
	}
}
