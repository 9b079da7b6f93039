using System.Web;

namespace ProxyServer
{
	/// <summary>
	/// Builds the address of the PayPal "Buy Now" page for one item.
	/// </summary>
	public class PayPalPayment
	{
		public string PayPalSite;
		public string ItemName;
		public string ItemNumber;
		public string SuccessfulURL;
		public string FailedURL;
		public string MyEmailAddress;
		public string Cost;
		// Sent as "custom" so that the payment can be matched to this computer.
		public string Finger;

		public string GetPayPaLURL()
		{
			return PayPalSite + "?cmd=_xclick" +
				"&business=" + HttpUtility.UrlEncode(MyEmailAddress) +
				"&item_name=" + HttpUtility.UrlEncode(ItemName) +
				"&item_number=" + HttpUtility.UrlEncode(ItemNumber) +
				"&amount=" + HttpUtility.UrlEncode(Cost) +
				"&return=" + HttpUtility.UrlEncode(SuccessfulURL) +
				"&cancel_return=" + HttpUtility.UrlEncode(FailedURL) +
				"&custom=" + HttpUtility.UrlEncode(Finger);
		}
	}
}
