// Stand-in for the Moon engine's backend section of a package's options.
namespace Moon.Framework.Objects.Models
{
	public class BackendOptions
	{
		public bool? BackendUseOneUser { get; set; }
		public string BackendApplicationKey { get; set; }
		public string BackendApplicationProtocol { get; set; }
		public string BackendApplicationName { get; set; }
		public string BackendApplicationServer { get; set; }
		public string BackendApplicationVersion { get; set; }
	}
}
