using System.Windows.Forms;

using StockLib;

namespace Chart {
	/// <summary>OrderType type.</summary>
	public enum OrderType
	{
		/// <summary>
		/// Market is first, so it is the default (zero) value.
		/// </summary>
		Market,             // Sell or Buy at price of the order.
		Limit,				// Perform when the price specified raises above price.
		Stop				// Perform when the price rised at least to the price specified
	}; 

	/// <summary>OrderDuration type.</summary>
	public enum OrderDuration
	{
		/// <summary>
		/// Day is first, so it is the default (zero) duration.
		/// </summary>
		Day,			// Order is valid for the day only.
		GTC				// Order is valid until canceled.
	}; 

	/// <summary>OrderAction type.</summary>
	public enum OrderAction
	{
		Buy,
		BuyToCover,
		Sell,
		SellShort
	}; 
}
