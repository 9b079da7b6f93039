/*
 * Rescale maps the fixed price to a pixel row through ScaleY and spans the first to last x value;
 * Draw paints nothing until a Rescale has seen at least one bar.
 */
using System.Collections;
using System.Drawing;

namespace ChartLib
{
	/// <summary>
	/// A horizontal line at one price, drawn across the bars in view.
	/// </summary>
	public class HorizontalLine : TrendLines
	{
		private float _price;
		private bool _visible = false;
		private PointF _from;
		private PointF _to;

		public HorizontalLine(float price)
		{
			_price = price;
		}

		public void Rescale(ScaleY scaleY, ArrayList xValues, ArrayList candleStickData)
		{
			_visible = xValues.Count > 0;
			if (!_visible)
				return;
			// With min 10, max 20, top 0 and bottom 100, a price of 15 lands at y 50.
			float y = scaleY.GetY(_price);
			_from = new PointF((float)xValues[0], y);
			_to = new PointF((float)xValues[xValues.Count - 1], y);
		}

		public void Draw(Graphics graphics, Pen pen)
		{
			if (_visible)
				graphics.DrawLine(pen, _from, _to);
		}
	}
}
