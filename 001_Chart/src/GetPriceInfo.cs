namespace Chart
{
	/// <summary>
	/// Summary description for GetPriceInfo.
	/// </summary>
	public class GetPriceInfo
	{

		protected StockLib.StockPoint _stockPoint;

		public GetPriceInfo()
		{
		}

		/// <summary>
		/// For an unknown symbol, _stockPoint keeps the point from the previous call, or null on
		/// the first call.
		/// </summary>
		private void setStockPoint(string symbol)
		{
			StockLib.Stock stock = Manager.GetStock(symbol);
			if(stock != null)
			{
				_stockPoint = (StockLib.StockPoint)stock.StockPoints[stock.CurPos];
			}
		}

		public string GetClosedFormat(string symbol)
		{
			setStockPoint(symbol);
			// "#.00" gives 12.5 as "12.50" and 0.5 as ".50", with no leading zero.
			return _stockPoint.close.ToString("#.00");
		}

		private StockLib.StockPoint GetStockPoint(string symbol)
		{
			setStockPoint(symbol);
			return _stockPoint;
		}
	}
}
