// Stand-in for the Moon engine's service locator: one instance per registered type.
using System;
using System.Collections.Generic;

namespace Moon.Framework.Platform
{
	public static class Services
	{
		private static readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

		public static void Register<T>(T service)
		{
			lock (_services)
			{
				_services[typeof(T)] = service;
			}
		}

		public static void UnRegister<T>()
		{
			lock (_services)
			{
				_services.Remove(typeof(T));
			}
		}

		public static T Locate<T>()
		{
			lock (_services)
			{
				return _services.TryGetValue(typeof(T), out var service) ? (T)service : default(T);
			}
		}
	}
}
