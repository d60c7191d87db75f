// Stand-in for the Moon engine's analytics: nothing is sent; the events are kept.
using System;
using System.Collections.Generic;

namespace Moon.Framework.Platform
{
	public class Analytics
	{
		public List<Tuple<string, Dictionary<string, string>, Dictionary<string, float>>> Events { get; } = new List<Tuple<string, Dictionary<string, string>, Dictionary<string, float>>>();

		public void Event(string name, Dictionary<string, string> parameters, Dictionary<string, float> values = null)
		{
			Events.Add(Tuple.Create(name, parameters, values));
		}
	}
}
