/*
 * Describes one trade request: symbol, action, order type and share count, plus a price in one
 * overload. All fields are read-only after construction. The entry date is taken from the symbol's
 * stock at its current position in Manager.Stocks, so the symbol must already be loaded there.
 */
namespace Chart
{
using System;

	/// <summary>
	/// Summary description for Order.
	/// </summary>
	public class Order
	{
		private OrderType _orderType;
		
		private OrderAction _orderAction;
		
		private int _shares;

		private DateTime _entryDate;

		private OrderDuration _orderDuration;

		private float _price;

		private string _symbol;

		public OrderType OrderTypeGet {get{return _orderType;}}

		public OrderAction OrderActionGet {get{return _orderAction;}}

		public OrderDuration OrderDurationGet {get{return _orderDuration;}}

		public string SymbolGet {get{return _symbol;}}
		public float PriceGet {get{return _price;}}

		public DateTime EntryDate {get{return _entryDate;}}

		public int Shares {get{return _shares;}}

		public Order(string symbol, OrderAction orderAction, OrderType orderType, int shares)
		{
			assignValues(symbol, orderAction, orderType, shares);
		}

		/// <summary>
		/// The price is set after assignValues. The four-argument overload leaves PriceGet at 0.
		/// </summary>
		public Order(string symbol, OrderAction orderAction, OrderType orderType, int shares, float price)
		{
			assignValues(symbol, orderAction, orderType, shares);
			_price = price;
		}

		protected void assignValues(string symbol, OrderAction orderAction, OrderType orderType, int shares)
		{
			// If the symbol is not in Manager.Stocks, stock is null and the next line throws, so
			// no Order is created.
			StockLib.Stock stock = (StockLib.Stock)Manager.Stocks[symbol];
			_entryDate = ((StockLib.StockPoint)stock.StockPoints[stock.CurPos]).date;
			_symbol = symbol;
			_orderType = orderType;
			_shares = shares;
			_orderAction = orderAction;
		}


	}
}
