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
		/// For an unknown symbol, _stockPoint is null.
		/// </summary>
		private void setStockPoint(string symbol)
		{
			StockLib.Stock stock = Manager.GetStock(symbol);
			if(stock != null)
			{
				_stockPoint = (StockLib.StockPoint)stock.StockPoints[stock.CurPos];
			}
			else
			{
				_stockPoint = null;
			}
		}

		public string GetClosedFormat(string symbol)
		{
			setStockPoint(symbol);
			// "#.00" gives 12.5 as "12.50" and 0.5 as ".50", with no leading zero. An unknown
			// symbol has no price: "".
			if(_stockPoint == null)
				return "";
			return _stockPoint.close.ToString("#.00");
		}

		private StockLib.StockPoint GetStockPoint(string symbol)
		{
			setStockPoint(symbol);
			return _stockPoint;
		}
	}
}
