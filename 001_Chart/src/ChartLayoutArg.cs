/*
 * Holds a single ChartLayout value that callers can read or replace through one property.
 */
using ChartLib;

namespace Chart
{
	/// <summary>
	/// Summary description for ChartLayoutArg.
	/// </summary>
	public class ChartLayoutArg
	{
		private ChartLayout _chartLayout;

		public ChartLayout ChartLayoutValue
		{
			get { return _chartLayout;}
			set {_chartLayout = value;}
		}

		public ChartLayoutArg(ChartLayout chartLayout)
		{
			_chartLayout = chartLayout;
		}
	}
}
