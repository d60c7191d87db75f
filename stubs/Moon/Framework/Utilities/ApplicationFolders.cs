// Stand-in for the Moon engine's Android folders: where the expansion (OBB) file is looked for.
using System.IO;
using Android.Content;

namespace Moon.Framework.Utilities
{
	public static class ApplicationFolders
	{
		/// <summary>
		/// True keeps the expansion file in the app's own folder rather than the shared OBB folder.
		/// </summary>
		public static bool LocalPath { get; set; }

		public static string GetObbPath(Context context)
		{
			var folder = LocalPath ? "files" : Path.Combine("obb", context.PackageName);
			return Path.Combine(folder, "main." + context.PackageName + ".obb");
		}
	}
}
