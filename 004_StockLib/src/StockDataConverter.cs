/*
 * Rolls daily StockPoint rows into weekly or monthly bars, reading the day list given at
 * construction from index 0 up to endPos. Each public method asks getStockPointFromRange to fold
 * consecutive rows before a cutoff date into one bar, then resumes from the index it returns. Each
 * bar is dated to the Monday of the week or the first of the month of its first row. The rows must
 * be in date order for bars to match calendar periods.
 */
using System;
using System.Collections;
namespace StockLib
{
	public class StockDataConverter
	{
		private ArrayList _stockDayPoints;

		public StockDataConverter(ArrayList stockDayPoints)
		{
			_stockDayPoints = stockDayPoints;
		}

		public ArrayList GetWeekData(int endPos)
		{
			ArrayList stockWeekPoints = new ArrayList();
			int pos = 0;
			try
			{
				// Each pass consumes at least one row, because the first row of a range always
				// lies before its cutoff, so the loop ends.
				while (pos <= endPos && pos < _stockDayPoints.Count)
				{
					StockPoint stockStartPointOfWeek = (StockPoint)_stockDayPoints[pos];
					StockPoint stockWeekPoint = new StockPoint();
					// The week ends before the Sunday after Friday, so Saturday data of the same
					// week still falls in the bar.
					pos = this.getStockPointFromRange(_stockDayPoints, pos, endPos, stockWeekPoint, this.getFridayOfWeek(stockStartPointOfWeek.date).AddDays(2));
					// A Sunday first row gives the following Monday, matching its cutoff in the
					// next week.
					stockWeekPoint.date = this.getMondayOfWeek(stockStartPointOfWeek.date);
					stockWeekPoints.Add(stockWeekPoint);
				}
			}
			catch (Exception e)
			{
				// Writes the message to the console and rethrows with the original stack, so
				// callers still see the failure.
				Console.WriteLine(e.Message);
				throw;
			}
			return stockWeekPoints;
		}
		public ArrayList GetMonthData(int endPos)
		{
			ArrayList stockMonthPoints = new ArrayList();
			int pos = 0;
			try
			{
				while (pos <= endPos && pos < _stockDayPoints.Count)
				{
					StockPoint stockStartPointOfMonth = (StockPoint)_stockDayPoints[pos];
					StockPoint stockMonthPoint = new StockPoint();
					pos = this.getStockPointFromRange(_stockDayPoints, pos, endPos, stockMonthPoint, this.getFirstOfNextMonth(stockStartPointOfMonth.date));
					stockMonthPoint.date = this.getFirstOfMonth(stockStartPointOfMonth.date);
					stockMonthPoints.Add(stockMonthPoint);
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
				throw;
			}
			return stockMonthPoints;
		}

		private int getStockPointFromRange(ArrayList stockPoints, int pos, int endPos, StockPoint stockPoint, DateTime endDate)
		{
			// Open comes from the first row and close from the last row taken; high starts at 0
			// and low at float.MaxValue so any row replaces them, and volume is summed.
			DateTime currentDate = ((StockPoint)stockPoints[pos]).date;
			stockPoint.open = ((StockPoint)stockPoints[pos]).open;
			float low = float.MaxValue;
			float high = 0;
			float volume = 0;
			float close = 0;
			// Also stops at endPos and the list end; the returned index is the first row not
			// folded, where the caller starts the next bar.
			while (currentDate < endDate && pos < stockPoints.Count && pos <= endPos)
			{
				StockPoint tmpStockPoint = (StockPoint)stockPoints[pos];
				if (tmpStockPoint.high > high)
					high = tmpStockPoint.high;
				if (tmpStockPoint.low < low)
					low = tmpStockPoint.low;
				volume = volume + tmpStockPoint.volume;
				close = tmpStockPoint.close;
				pos++;
				if (pos < stockPoints.Count)
				{
					currentDate = ((StockPoint)stockPoints[pos]).date;
				}
			}
			stockPoint.volume = volume;
			stockPoint.high = high;
			stockPoint.low = low;
			stockPoint.close = close;
			return pos;
		}


		private DateTime getMondayOfWeek(DateTime enterDate)
		{
			int daysToSubtract = 0;
			switch(enterDate.DayOfWeek)
			{
				case System.DayOfWeek.Sunday:
					// Subtracting -1 moves Sunday forward to the next Monday; the time of day is
					// kept.
					daysToSubtract = -1;
					break;
				case System.DayOfWeek.Saturday:
					daysToSubtract = 5;
					break;
				case System.DayOfWeek.Friday:
					daysToSubtract = 4;
					break;
				case System.DayOfWeek.Thursday:
					daysToSubtract = 3;
					break;
				case System.DayOfWeek.Wednesday:
					daysToSubtract = 2;
					break;
				case System.DayOfWeek.Tuesday:
					daysToSubtract = 1;
					break;
				case System.DayOfWeek.Monday:
					daysToSubtract = 0;
					break;
			}
			TimeSpan ts = TimeSpan.FromDays(daysToSubtract);
			DateTime monday = enterDate.Subtract(ts);
			return monday;
		}
		private DateTime getFridayOfWeek(DateTime enterDate)
		{
			int daysToAdd = 0;
			switch(enterDate.DayOfWeek)
			{
				case System.DayOfWeek.Sunday:
					// Sunday maps forward to the next Friday, as it belongs to the next Monday's week.
					daysToAdd = 5;
					break;
				case System.DayOfWeek.Saturday:
					daysToAdd = -1;
					break;
				case System.DayOfWeek.Friday:
					daysToAdd = 0;
					break;
				case System.DayOfWeek.Thursday:
					daysToAdd = 1;
					break;
				case System.DayOfWeek.Wednesday:
					daysToAdd = 2;
					break;
				case System.DayOfWeek.Tuesday:
					daysToAdd = 3;
					break;
				case System.DayOfWeek.Monday:
					daysToAdd = 4;
					break;
			}
			TimeSpan ts = TimeSpan.FromDays(daysToAdd);
			DateTime friday = enterDate.Add(ts);
			return friday;
		}
		private DateTime getFirstOfMonth(DateTime enterDate)
		{
			// Drops the time of day, unlike the weekly date.
			return new DateTime(enterDate.Year, enterDate.Month, 1);
		}
		private DateTime getFirstOfNextMonth(DateTime enterDate)
		{
			int enterMonth = enterDate.Month;
			int enterMonthToUse = 0;
			int enterYear = enterDate.Year;
			int enterYearToUse = 0;
			// December rolls over, so month 12 of year Y gives January 1 of year Y+1.
			if (enterMonth < 12)
			{
				enterMonthToUse = enterMonth + 1;
				enterYearToUse = enterYear;
			}
			else
			{
				enterMonthToUse = 1;
				enterYearToUse = enterYear + 1;
			}
			DateTime firstOfMonth = new DateTime(enterYearToUse, enterMonthToUse, 1);
			return firstOfMonth;
		}
	}
}
