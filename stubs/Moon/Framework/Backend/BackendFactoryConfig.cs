// Stand-in for the Moon engine's backend settings with the device they are made on.
namespace Moon.Framework.Backend
{
	public class BackendFactoryConfig : BackendConfig
	{
		public string BackendDeviceId { get; set; }
	}
}
