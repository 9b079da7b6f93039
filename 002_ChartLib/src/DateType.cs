/*
 * Lists the chart periods, numbered from zero with DAY first.
 */
namespace ChartLib
{
	public enum DateType
	{
		DAY = 0,
		WEEK,
		MONTH,
		YEAR,
		MIN5,
		MIN15,
		MIN30,
		HOUR
	}
}
