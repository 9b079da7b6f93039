namespace ChartLib
{
	/// <summary>
	/// Maps a value to a y pixel of a pane and back: min lies on the bottom edge, max on the top
	/// edge.
	/// </summary>
	public class ScaleY
	{
		private float _min;
		private float _max;
		private int _top;
		private int _bottom;

		public ScaleY(float min, float max, int top, int bottom)
		{
			// A flat range would divide by zero, so it is widened by one.
			if (max <= min)
				max = min + 1;
			_min = min;
			_max = max;
			_top = top;
			_bottom = bottom;
		}

		public float GetY(float value)
		{
			return _bottom - (value - _min) * (_bottom - _top) / (_max - _min);
		}

		public float GetValue(int y)
		{
			if (_bottom == _top)
				return _min;
			return _min + (_bottom - y) * (_max - _min) / (_bottom - _top);
		}
	}
}
