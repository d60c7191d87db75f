// Stand-in for an EasyStorage save device: each container is a folder under one root folder.
using System.IO;

namespace EasyStorage
{
	public class FolderSaveDevice : IAsyncSaveDevice
	{
		readonly string _root;

		public FolderSaveDevice(string root)
		{
			_root = root;
		}

		public bool IsReady
		{
			get { return true; }
		}

		public bool FileExists(string containerName, string fileName)
		{
			return File.Exists(PathOf(containerName, fileName));
		}

		public void Load(string containerName, string fileName, FileAction loadAction)
		{
			using (Stream stream = File.OpenRead(PathOf(containerName, fileName)))
			{
				loadAction(stream);
			}
		}

		/// <summary>
		/// Writes to a temporary file and then replaces the old one, so a failed save never
		/// leaves half a file. The save completes before this returns.
		/// </summary>
		public void SaveAsync(string containerName, string fileName, FileAction saveAction)
		{
			string path = PathOf(containerName, fileName);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using (Stream stream = File.Create(path + ".tmp"))
			{
				saveAction(stream);
			}
			File.Move(path + ".tmp", path, true);
		}

		string PathOf(string containerName, string fileName)
		{
			return Path.Combine(_root, containerName, fileName);
		}
	}
}
