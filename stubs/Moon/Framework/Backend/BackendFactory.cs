// Stand-in for the Moon engine's backend factory: it keeps its settings; no backend server is reached.
namespace Moon.Framework.Backend
{
	public class BackendFactory
	{
		public BackendFactory(BackendFactoryConfig config)
		{
			Config = config;
		}

		public BackendFactoryConfig Config { get; }
	}
}
