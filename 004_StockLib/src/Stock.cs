using System;
using System.Collections;
namespace StockLib
{
	public class Stock
	{
		private string _symbol;
		/// <summary>
		/// CurPos is only stored here; the caller decides what position it marks.
		/// </summary>
		private int _pos;
		protected ArrayList _stockPoints;
		protected Hashtable _divPoints;
		public ArrayList StockPoints{get{return _stockPoints;} set{_stockPoints = value;}}
		public Hashtable DivPoints{get{return _divPoints;} set{_divPoints = value;}}
		public int CurPos{get{return _pos;} set{_pos = value;}}

		/// <summary>
		/// Lookup is by exact DateTime key, so the time part must match; a missing date, or a
		/// stock without a dividend table, returns null.
		/// </summary>
		public DivPoint GetDivPoint(DateTime date)
		{
			if(_divPoints == null)
				return null;
			return (DivPoint)_divPoints[date];
		}

		public Stock(string symbol, ArrayList stockPoints)
		{
			_symbol = symbol;
			_stockPoints = stockPoints;
		}
		public Stock(string symbol, ArrayList stockPoints, Hashtable divPoints)
		{
			_symbol = symbol;
			_stockPoints = stockPoints;
			_divPoints = divPoints;
		}
		public Stock()
		{
		}
	}
}
