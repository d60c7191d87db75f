// Stand-in for the Moon engine's Google Play purchase receipt.
namespace Moon.Framework.Billing
{
	public class AndroidReceiptData
	{
		public string SignedData { get; set; }

		public string Signature { get; set; }
	}
}
