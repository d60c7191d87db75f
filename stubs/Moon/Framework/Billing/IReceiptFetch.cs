// Stand-in for the Moon engine's access to the last purchase receipt.
namespace Moon.Framework.Billing
{
	public interface IReceiptFetch
	{
		AndroidReceiptData Receipt { get; }
	}
}
