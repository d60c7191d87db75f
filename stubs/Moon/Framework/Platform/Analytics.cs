// Stand-in for the Moon engine's analytics: nothing is sent; the events are kept.
using System;
using System.Collections.Generic;

namespace Moon.Framework.Platform
{
	public class Analytics
	{
		public List<Tuple<string, Dictionary<string, object>>> Events { get; } = new List<Tuple<string, Dictionary<string, object>>>();

		public void Event(string name, Dictionary<string, object> parameters = null)
		{
			Events.Add(Tuple.Create(name, parameters));
		}
	}
}
