// Stand-in for the Moon engine's Android billing factory.
using Moon.Framework.Billing;

namespace Moon.Framework.Platform.Billing
{
	public class BillingFactory
	{
		private readonly string _key;

		public BillingFactory(string key)
		{
			_key = key;
		}

		public IBilling CreateBilling()
		{
			return new UnpaidBilling();
		}
	}
}
