// Stand-in for the Moon engine's backend settings of a game.
namespace Moon.Framework.Backend
{
	public class BackendConfig
	{
		public bool BackendUseOneUser { get; set; }
		public string BackendApplicationKey { get; set; }
		public string BackendApplicationProtocol { get; set; }
		public string BackendApplicationName { get; set; }
		public string BackendApplicationServer { get; set; }
		public string BackendVersion { get; set; }
	}
}
