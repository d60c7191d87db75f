// Stand-in for the Moon engine's billing service.
namespace Moon.Framework.Billing
{
	public interface IBilling
	{
		bool IsPurchased(string productId);
	}
}
