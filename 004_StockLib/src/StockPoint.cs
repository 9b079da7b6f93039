/*
 * Holds one price bar and fills it from a comma-separated data line; subclasses can override
 * creation and parsing.
 */
using System;

namespace StockLib
{
	public class StockPoint
	{
		public float open;
		public float high;
		public float low;
		public float close;
		public float adjClose;
		public float volume;
		public DateTime date;
		public int Pos;

		public StockPoint()
		{
		}
		public virtual StockPoint CreateNew()
		{
			return new StockPoint();
		}
		public virtual void setValues(string dataLine)
		{
			string[] elements = dataLine.Split(',');
			if(elements.Length > 1)
			{
				// Skips a header row whose first field is TIME in any case; fields are time, date,
				// open, high, low, close and volume, and adjClose and Pos stay unset.
				if(elements[0].ToUpper().CompareTo("TIME")!= 0)
				{
					open = float.Parse(elements[2]);
					high = float.Parse(elements[3]); 
					low = float.Parse(elements[4]); 
					close = float.Parse(elements[5]); 
					volume = float.Parse(elements[6]); 
					date = getDate(elements[1],elements[0]);
				}
			}
		}

		private DateTime getCalendar(string date, string time)
		{
			string newDate = date + " " + time;
			DateTime calendar = DateTime.Parse(newDate);
			return calendar;
		}
		private DateTime getDate(string date, string time)
		{
			string newDate = date + " " + time;
			// Joins date and time with a space and parses them using the current culture.
			DateTime dateTime = DateTime.Parse(newDate);
			return dateTime;
		}
	}
}
