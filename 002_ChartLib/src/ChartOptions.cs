/*
 * Holds one chart's display settings as a read-only record: every value is fixed in the
 * constructor and read back through getters, with no checks on periods or point count.
 */
namespace ChartLib
{
	/// <summary>
	/// What one chart shows. A period is 0 when its feature is not shown.
	/// </summary>
	public class ChartOptions
	{
		private bool _showAvg1;
		private int _periodAvg1;
		private bool _showAvg2;
		private int _periodAvg2;
		private bool _showBand;
		private int _periodBand;
		private ChartLayout _chartLayout;
		private int _numberOfPoints;
		private DateType _dateType;

		public bool ShowAvg1{get{return _showAvg1;}}
		public int PeriodAvg1{get{return _periodAvg1;}}
		public bool ShowAvg2{get{return _showAvg2;}}
		public int PeriodAvg2{get{return _periodAvg2;}}
		public bool ShowBand{get{return _showBand;}}
		public int PeriodBand{get{return _periodBand;}}
		public ChartLayout ChartLayoutType{get{return _chartLayout;}}
		public int NumberOfPoints{get{return _numberOfPoints;}}
		public DateType DateType{get{return _dateType;}}

		/// <summary>
		/// Each show flag is paired with the period that follows it in the argument list, so the
		/// ints for average 1, average 2 and the band must stay in that order.
		/// </summary>
		public ChartOptions(bool showAvg1, int periodAvg1, bool showAvg2, int periodAvg2, bool showBand, int periodBand, ChartLayout chartLayout, int numberOfPoints, DateType dateType)
		{
			_showAvg1 = showAvg1;
			_periodAvg1 = periodAvg1;
			_showAvg2 = showAvg2;
			_periodAvg2 = periodAvg2;
			_showBand = showBand;
			_periodBand = periodBand;
			_chartLayout = chartLayout;
			_numberOfPoints = numberOfPoints;
			_dateType = dateType;
		}
	}
}
