using System;
using StockLib;

namespace Chart
{
	/// <summary>
	/// A number of trading days (weekdays) to move the simulation on.
	/// </summary>
	public class DAY
	{
		private int _days;
		public int Days {get{return _days;}}

		public DAY(int days)
		{
			_days = days;
		}
	}

	/// <summary>
	/// The simulation clock: moves the date on and sets each loaded stock's CurPos to its last
	/// point on or before that date.
	/// </summary>
	public class IncrStocks
	{
		private DateTime _currentDate;
		public DateTime CurrentDate {get{return _currentDate;}}

		public IncrStocks(DateTime startDate)
		{
			_currentDate = startDate;
		}

		/// <summary>
		/// Returns true when a loaded stock moved to a new point, that is, when there is a new
		/// trading day to process.
		/// </summary>
		public bool IncrementDate(DAY day)
		{
			for (int i = 0; i < day.Days; i++)
			{
				do
				{
					_currentDate = _currentDate.AddDays(1);
				}
				while (_currentDate.DayOfWeek == DayOfWeek.Saturday || _currentDate.DayOfWeek == DayOfWeek.Sunday);
			}
			bool isMoved = false;
			foreach (Stock stock in Manager.Stocks.Values)
			{
				int pos = stock.CurPos;
				while (pos + 1 < stock.StockPoints.Count && ((StockPoint)stock.StockPoints[pos + 1]).date <= _currentDate)
					pos++;
				isMoved = isMoved || pos != stock.CurPos;
				stock.CurPos = pos;
			}
			return isMoved;
		}
	}
}
