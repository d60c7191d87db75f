// Stand-in for the Moon engine's platform factory: a key for this installation.
using System;

namespace Moon.Framework.Platform
{
	public class PlatformFactory
	{
		private readonly string _key = Guid.NewGuid().ToString("N");

		public string CreateApplicationPlatformKey()
		{
			return _key;
		}
	}
}
