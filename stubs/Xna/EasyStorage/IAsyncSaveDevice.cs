// Stand-in for the EasyStorage library's save-device interface, as 001 calls it.
using System.IO;

namespace EasyStorage
{
	/// <summary>Reads from or writes to the open stream of one file.</summary>
	public delegate void FileAction(Stream stream);

	public interface IAsyncSaveDevice
	{
		bool IsReady { get; }

		bool FileExists(string containerName, string fileName);

		void Load(string containerName, string fileName, FileAction loadAction);

		void SaveAsync(string containerName, string fileName, FileAction saveAction);
	}
}
