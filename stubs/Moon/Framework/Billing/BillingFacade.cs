// Stand-in for the Moon engine's billing facade: the billing service its factory makes.
using Moon.Framework.Platform.Billing;

namespace Moon.Framework.Billing
{
	public static class BillingFacade
	{
		public static IBilling Billing { get; private set; }

		public static void Init(BillingFactory factory)
		{
			Billing = factory.CreateBilling();
		}
	}
}
