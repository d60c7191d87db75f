// Stand-in for the Amazon analytics plug-in of the Moon engine: it records the events it is given.
using System.Collections.Generic;
using System.Linq;
using Moon.Framework.Platform.Analytics;

namespace Analytics
{
	public class AmazonAnalytics : IAnalytics
	{
		public AmazonAnalytics(string appId, string identityPoolId)
		{
		}

		public readonly List<string> Events = new List<string>();

		public void Event(string name, Dictionary<string, string> attributes = null, Dictionary<string, float> metrics = null)
		{
			var values = (attributes ?? new Dictionary<string, string>()).Select(a => a.Key + "=" + a.Value)
				.Concat((metrics ?? new Dictionary<string, float>()).Select(m => m.Key + "=" + m.Value));
			Events.Add(name + " {" + string.Join(", ", values) + "}");
		}

		public void LoadScene(string name)
		{
			Event("load_scene", new Dictionary<string, string> { { "scene_name", name } });
		}

		public void Purchase(string currency, float price, string productId)
		{
			Event("purchase", new Dictionary<string, string> { { "currency", currency }, { "product_id", productId } }, new Dictionary<string, float> { { "price", price } });
		}
	}
}
