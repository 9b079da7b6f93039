/*
 * Holds one Bollinger band result, the mean and the upper and lower bands around it, filled by the
 * indicator code.
 */
namespace StockLib
{
	public class BollingerBandPoint
	{
		private float _upperBand;
		private float _lowerBand;
		private float _mean;

		public float UpperBand{get{return _upperBand;} set{_upperBand = value;}}
		public float LowerBand{get{return _lowerBand;} set{_lowerBand = value;}}
		public float Mean{get{return _mean;} set{_mean = value;}}
		public BollingerBandPoint()
		{
		}
	}
}
