// Stand-in for the Moon engine's store billing: nothing is ever bought, so it has no receipt.
using Moon.Framework.Billing;

namespace Moon.Framework.Platform.Billing
{
	public class UnpaidBilling : IBilling
	{
		public bool IsPurchased(string productId)
		{
			return false;
		}
	}
}
