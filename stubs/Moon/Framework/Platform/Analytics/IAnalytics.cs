// Stand-in for the Moon engine's analytics service: named events with attributes and metrics.
using System.Collections.Generic;

namespace Moon.Framework.Platform.Analytics
{
	public interface IAnalytics
	{
		void Event(string name, Dictionary<string, string> attributes = null, Dictionary<string, float> metrics = null);

		void LoadScene(string name);

		void Purchase(string currency, float price, string productId);
	}
}
