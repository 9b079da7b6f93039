using System.Drawing;

namespace Chart
{
	/// <summary>
	/// The line being drawn: the first point is the first click, the second follows the pointer.
	/// </summary>
	public class MouseLine
	{
		private Point _point1;
		private Point _point2;
		private int _stockPos1;
		private bool _hasPoint1 = false;
		private bool _hasPoint2 = false;

		public Point Point1
		{
			get
			{
				return _point1;
			}
		}

		public int StockPos1
		{
			get
			{
				return _stockPos1;
			}
		}

		public void AddPoint(Point point, int stockPos)
		{
			if (!_hasPoint1)
			{
				_point1 = point;
				_stockPos1 = stockPos;
				_hasPoint1 = true;
			}
			else
			{
				_point2 = point;
				_hasPoint2 = true;
			}
		}

		public void Draw(Graphics graphics, Pen pen)
		{
			if (_hasPoint2)
			{
				graphics.DrawLine(pen, _point1, _point2);
			}
		}
	}
}
