namespace Chart
{
using System;

	/// <summary>
	/// Summary description for Position.
	/// </summary>
	public class Position
	{
		protected DateTime _entryDate;
		protected DateTime _exitDate;

		protected float _entryPrice;
		protected float _exitPrice;
		protected float _avgPrice;

		protected int _shares;

		protected string _symbol;

		protected bool _isSplit;

		protected float _buyWorth;

		public bool IsSplit 
		{ 
			get{return _isSplit;}  
			set{_isSplit = value;}
		}


		public float AvgPrice
		{
			get {return _avgPrice;}
		}


		protected void addToBuyWorth(int shares, float price)
		{
			_buyWorth += (shares*price);
		}

		protected void subtractToBuyWorth(int shares, float price)
		{
			_buyWorth -= (shares*price);
		}

		public Position(DateTime entryDate, string symbol, float entryPrice)
		{
			// Drops the first two characters. The symbol must be at least two long. The remainder
			// is the key used in Manager.Stocks.
			_symbol = symbol.Substring(2);
			_entryPrice = entryPrice;			
			_entryDate = entryDate;
		}

		/// <summary>
		/// Runs before _shares is updated, so _shares is still the old count. A same-direction add
		/// gives a weighted average: 100 at 10 plus 50 at 13 is (1000+650)/150 = 11. A trade larger
		/// than the holding in the other direction, including one from zero, resets the average to
		/// the trade price.
		/// </summary>
		protected void adjustAveragePrice(int shares, float price)
		{
			if((shares > 0 && this._shares > 0) || (shares < 0 && this._shares < 0))
			{
				float oldAmount = _avgPrice * Math.Abs(_shares);
				float newAmount = price * Math.Abs(shares);
				float newAvg = (oldAmount + newAmount)/(Math.Abs(_shares) + Math.Abs(shares));

				_avgPrice = newAvg;
			}
			else if(Math.Abs(shares) > Math.Abs(_shares))
			{
				_avgPrice = price;
			}
		}

		public void SharesAdd(int shares, float price)
		{
			// this is used under buy because you can only have an add if its an increase
			addToBuyWorth(shares, price);
			adjustAveragePrice(shares, price);

			_shares += shares;
		}

		public void SharesAddBuyToCover(int shares, float price)
		{
			// this is used under buy because you can only have an add if its an increase
			addToBuyWorth(shares, price);
			adjustAveragePrice(shares, price);

			_shares += shares;
		}


		public void SharesSubtract(int shares, float price)
		{
			// Only sells are checked. Short sells below may take _shares negative.
			if(shares > _shares)
			{
				throw new Exception("Not Enough Shares");
			}
			subtractToBuyWorth(shares, price);
			adjustAveragePrice(-shares, price);
			_shares -= shares;
		}

		public void SharesSubtractSellShort(int shares, float price)
		{
			// this is used under sell because you can only have a subtract if its an increase
			subtractToBuyWorth(shares, price);
			adjustAveragePrice(-shares, price);
			_shares -= shares;
		}

		/// <summary>
		/// Sets the count to zero whatever the argument. Buy worth and average price keep their
		/// values.
		/// </summary>
		public void SharesRemoveAll(int shares)
		{
			_shares = 0;
		}

		protected float getCurrentPrice()
		{
			StockLib.Stock stock = (StockLib.Stock)Manager.Stocks[_symbol];
			StockLib.StockPoint stockPoint = (StockLib.StockPoint)stock.StockPoints[stock.CurPos];
			return stockPoint.close;
		}

		public float Worth()
		{
			// Short positions hold negative shares, so their worth is negative.
			return getCurrentPrice() * _shares;
		}

		public string Profit()
		{
			// need to figure out what the initial worth was
			// if it was 0 shares then the profit is 0
			float profitPercent;
			// Long example: buy worth 1000 and worth 1100 give 10. A zero buy worth gives infinity
			// or NaN, not an exception.
			if(_shares > 0)
			{
				// if this is a normal profit type then its the total cost subtracted from the 
				// total current market worth / total costs
				profitPercent = (100 * (this.Worth() - this._buyWorth))/ _buyWorth;
			}
			else if(_shares < 0)
			{
				// since we're "selling" the shares are negative type profitability
				profitPercent = -(100 * (this.Worth() - this._buyWorth))/ _buyWorth;
			}
			else
			{
				profitPercent = 0;
			}

			return profitPercent.ToString("#.00");
		}


		public DateTime ExitDate
		{
			get { return _exitDate; } 
			set { _exitDate = value;}
		}

		public float ExitPrice
		{ 
			get {return _exitPrice;} 
			set { _exitPrice = value;} 
		}

		public float EntryPrice
		{
			get { return _entryPrice; }
			set { _entryPrice = value; }
		}

		public int Shares 
		{
			get { return _shares; }
			set { _shares = value; }
		}

		public string Symbol 
		{
			get { return _symbol; }
			set { _symbol = value; }
		}
	}
}
