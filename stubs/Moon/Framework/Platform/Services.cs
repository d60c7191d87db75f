// Stand-in for the Moon engine's service locator.
using System;
using System.Collections.Generic;

namespace Moon.Framework.Platform
{
	public static class Services
	{
		private static readonly Dictionary<Type, object> _services = new Dictionary<Type, object>
		{
			[typeof(MoonContext)] = MoonContext.Instance
		};

		public static T Locate<T>() where T : class
		{
			return _services.TryGetValue(typeof(T), out var service) ? (T)service : null;
		}
	}
}
