/*
 * Holds one dividend amount with its date, given directly or parsed from the first two fields of a
 * comma-separated line.
 */
using System;

namespace StockLib
{
	public class DivPoint
	{
		protected DateTime _date;
		protected float _dividend;
		public DateTime Date{get{return _date;} set{_date = value;}}
		public float Dividend{get{return _dividend;} set{_dividend = value;}}

		public DivPoint(DateTime date, float dividend)
		{
			this._date = date;
			this._dividend = dividend;
		}
		public DivPoint(string dataLine)
		{
			string[] elements = dataLine.Split(',');
			// Shorter lines leave the default date and a zero dividend.
			if (elements.Length < 2)
				return;
			_date = DateTime.Parse(elements[0]);
			_dividend = float.Parse(elements[1]);
		}
	}
}
