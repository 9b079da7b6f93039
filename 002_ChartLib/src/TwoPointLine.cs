using System;
using System.Collections;
using System.Drawing;

using StockLib;

namespace ChartLib
{
	/// <summary>
	/// A line through the prices of two bars, given by their StockPoint.Pos. It is drawn from the
	/// earlier bar (or the first bar in view) to the last bar in view.
	/// </summary>
	public class TwoPointLine : TrendLines
	{
		private float _price1;
		private int _pos1;
		private float _price2;
		private int _pos2;
		private bool _visible = false;
		private PointF _from;
		private PointF _to;

		public TwoPointLine(float price1, int pos1, float price2, int pos2)
		{
			_price1 = price1;
			_pos1 = pos1;
			_price2 = price2;
			_pos2 = pos2;
		}

		public void Rescale(ScaleY scaleY, ArrayList xValues, ArrayList candleStickData)
		{
			_visible = false;
			int n = candleStickData.Count;
			if (n < 2 || _pos1 == _pos2)
				return;
			// Only a view of consecutive positions (daily bars) can place the line; weekly and
			// monthly bars all have Pos 0.
			int first = ((StockPoint)candleStickData[0]).Pos;
			int last = ((StockPoint)candleStickData[n - 1]).Pos;
			if (last - first != n - 1)
				return;
			int start = Math.Max(Math.Min(_pos1, _pos2), first);
			if (start > last)
				return;
			float x0 = (float)xValues[0];
			float step = ((float)xValues[n - 1] - x0) / (n - 1);
			_from = new PointF(x0 + (start - first) * step, scaleY.GetY(priceAt(start)));
			_to = new PointF(x0 + (last - first) * step, scaleY.GetY(priceAt(last)));
			_visible = true;
		}

		public void Draw(Graphics graphics, Pen pen)
		{
			if (_visible)
				graphics.DrawLine(pen, _from, _to);
		}

		private float priceAt(int pos)
		{
			return _price1 + (_price2 - _price1) * (pos - _pos1) / (_pos2 - _pos1);
		}
	}
}
