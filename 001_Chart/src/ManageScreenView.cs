/*
 * Turns one window of stock points into a drawn chart on a Graphics. Draw splits the plot height
 * into panes by layout and draws prices, then volume or RSI, then dates. drawPrices replaces
 * _scaleY, and GetResistanceLine and GetLine use it to turn screen y back into prices. Call those
 * two after Draw so they match what is on screen. Every trend line is rescaled and redrawn on each
 * Draw.
 */
using System;
using System.Collections;
using System.Drawing;

using ChartLib;
using StockLib;

namespace Chart
{
	/// <summary>
	/// Draws points[startPos .. startPos+window) into area: a price pane with the optional
	/// averages, bands and trend lines, then by layout a volume pane and an RSI pane, and dates.
	/// </summary>
	public class ManageScreenView
	{
		/// <summary>
		/// RSI period, also printed in the RSI pane's caption.
		/// </summary>
		private const int RSI_PERIOD = 14;
		private ArrayList _points;
		private int _startPos;
		private int _window;
		private DateType _dateType;
		private ChartLib.ChartOptions _chartOptions;
		private Graphics _graphics;
		private ArrayList _trendLines;
		private bool _isVolumeChart = false;
		private ChartLayout _chartLayout = ChartLayout.PriceOnly;
		// The bars' area over all panes; the right margin holds the scale, the bottom the dates.
		private Rectangle _plot;
		private float _barWidth;
		private ScaleY _scaleY;
		private Font _font = new Font("Microsoft Sans Serif", 7F);
		private Root _root = new Root();

		public bool IsVolumeChart
		{
			set
			{
				_isVolumeChart = value;
			}
		}

		public ChartLayout ChartLayoutArg
		{
			set
			{
				_chartLayout = value;
			}
		}

		public ManageScreenView(ArrayList points, int startPos, Rectangle area, DateType dateType, int window, ChartLib.ChartOptions chartOptions, Graphics graphics, ArrayList trendLines)
		{
			_points = points;
			_startPos = startPos;
			_window = window;
			_dateType = dateType;
			_chartOptions = chartOptions;
			_graphics = graphics;
			_trendLines = trendLines;
			// The inset leaves 60 pixels on the right for scale labels and 20 below for dates. For
			// example, a 680x420 area gives a 615x390 plot.
			_plot = new Rectangle(area.Left + 5, area.Top + 10, area.Width - 65, area.Height - 30);
			// For example, 615 pixels over 100 points gives 6.15 per bar. With an empty window the
			// width falls back to 1, so nothing divides by zero.
			_barWidth = window > 0 ? (float)_plot.Width / window : 1;
			// Replaced in Draw; lets the line getters work on a view with nothing drawn.
			_scaleY = new ScaleY(0, 1, _plot.Top, _plot.Bottom);
		}

		public void Draw()
		{
			if (_window <= 0 || _plot.Width <= 0 || _plot.Height <= 0)
				return;

			// The volume pane needs IsVolumeChart and a WithVolume or WithRSI layout. The RSI pane
			// depends on the layout alone.
			bool isVolume = _isVolumeChart && (_chartLayout == ChartLayout.WithVolume || _chartLayout == ChartLayout.WithRSI);
			bool isRSI = _chartLayout == ChartLayout.WithRSI;
			// The price pane gets three units of height, each lower pane one.
			int unit = _plot.Height / (3 + (isVolume ? 1 : 0) + (isRSI ? 1 : 0));
			int y = _plot.Top;

			drawPrices(new Rectangle(_plot.Left, y, _plot.Width, 3 * unit - 6));
			y += 3 * unit;
			if (isVolume)
			{
				drawVolume(new Rectangle(_plot.Left, y, _plot.Width, unit - 6));
				y += unit;
			}
			if (isRSI)
			{
				drawRSI(new Rectangle(_plot.Left, y, _plot.Width, unit - 6));
				y += unit;
			}
			drawDates(y - 4);
		}

		public StockPoint GetPointByXPos(int x)
		{
			if (x < _plot.Left)
				return null;
			// For example, with a bar width of 6.15, x 20 pixels into the plot gives bar 3.
			// Anything left of the plot or past the last bar returns null.
			int i = (int)((x - _plot.Left) / _barWidth);
			if (i >= _window)
				return null;
			return point(i);
		}

		public TrendLines GetResistanceLine(int y)
		{
			// Uses the scale from the last drawPrices. Before any Draw it uses the placeholder
			// scale.
			return new HorizontalLine(_scaleY.GetValue(y));
		}

		public TrendLines GetLine(Point point1, Point point2, int stockPos1, int stockPos2)
		{
			return new TwoPointLine(_scaleY.GetValue(point1.Y), stockPos1, _scaleY.GetValue(point2.Y), stockPos2);
		}

		private StockPoint point(int i)
		{
			// i counts from the window's start, not from the start of the points list.
			return (StockPoint)_points[_startPos + i];
		}

		private float xOf(int i)
		{
			// Gives the centre of bar i, so bar 0 sits half a bar width in from the left.
			return _plot.Left + (i + 0.5f) * _barWidth;
		}

		private void drawPrices(Rectangle rect)
		{
			float low = float.MaxValue;
			float high = float.MinValue;
			for (int i = 0; i < _window; i++)
			{
				low = Math.Min(low, point(i).low);
				high = Math.Max(high, point(i).high);
			}
			// Adds 5% of the range above and below. For example, low 90 and high 110 give a scale
			// from 89 to 111.
			float margin = (high - low) * 0.05f;
			_scaleY = new ScaleY(low - margin, high + margin, rect.Top, rect.Bottom);

			drawPane(rect);
			// Draws five grid lines at quarter heights, each labelled with the price the scale
			// reads back at that y.
			for (int k = 0; k <= 4; k++)
			{
				int y = rect.Top + k * rect.Height / 4;
				_graphics.DrawLine(Pens.LightGray, rect.Left, y, rect.Right, y);
				_graphics.DrawString(_scaleY.GetValue(y).ToString("0.00"), _font, Brushes.Black, rect.Right + 2, y - 6);
			}

			// Averages, bands and trend lines may leave the price range; they are cut at the pane.
			_graphics.SetClip(rect);
			if (_chartOptions != null)
			{
				if (_chartOptions.ShowBand && _chartOptions.PeriodBand > 1)
				{
					ArrayList upper = new ArrayList();
					ArrayList lower = new ArrayList();
					// A null band means too little history; it is stored as -1 so drawSeries skips
					// it.
					foreach (BollingerBandPoint band in _root.BollingerBandPoints(_points, _startPos, _chartOptions.PeriodBand, _window, 2))
					{
						upper.Add(band == null ? -1f : band.UpperBand);
						lower.Add(band == null ? -1f : band.LowerBand);
					}
					drawSeries(upper, Pens.Gray, _scaleY);
					drawSeries(lower, Pens.Gray, _scaleY);
				}
				if (_chartOptions.ShowAvg1 && _chartOptions.PeriodAvg1 > 0)
					drawSeries(_root.RunningAvg(_points, _startPos, _chartOptions.PeriodAvg1, _window), Pens.BlueViolet, _scaleY);
				if (_chartOptions.ShowAvg2 && _chartOptions.PeriodAvg2 > 0)
					drawSeries(_root.RunningAvg(_points, _startPos, _chartOptions.PeriodAvg2, _window), Pens.DarkOrange, _scaleY);
			}

			// High-low bar, open tick to the left, close tick to the right.
			float tick = Math.Max(1, _barWidth / 3);
			// Each tick is a third of a bar wide and at least 1 pixel. A bar is black when close
			// is at or above open, red otherwise.
			for (int i = 0; i < _window; i++)
			{
				StockPoint sp = point(i);
				float x = xOf(i);
				Pen pen = sp.close >= sp.open ? Pens.Black : Pens.Red;
				_graphics.DrawLine(pen, x, _scaleY.GetY(sp.high), x, _scaleY.GetY(sp.low));
				_graphics.DrawLine(pen, x - tick, _scaleY.GetY(sp.open), x, _scaleY.GetY(sp.open));
				_graphics.DrawLine(pen, x, _scaleY.GetY(sp.close), x + tick, _scaleY.GetY(sp.close));
			}

			// xValues holds each bar's x as a float.
			ArrayList xValues = new ArrayList();
			// Trend lines get these x positions and the window's points, so they can place
			// themselves on the current bars.
			for (int i = 0; i < _window; i++)
				xValues.Add(xOf(i));
			ArrayList candleStickData = _points.GetRange(_startPos, _window);
			foreach (TrendLines trendLine in _trendLines)
			{
				trendLine.Rescale(_scaleY, xValues, candleStickData);
				trendLine.Draw(_graphics, Pens.DarkGreen);
			}
			// Removes the clip so the lower panes and date labels can draw outside the price pane.
			_graphics.ResetClip();
		}

		private void drawVolume(Rectangle rect)
		{
			drawPane(rect);
			float maxVolume = 0;
			for (int i = 0; i < _window; i++)
				maxVolume = Math.Max(maxVolume, point(i).volume);
			// If every volume is zero, the pane stays empty; this also avoids dividing by zero
			// below.
			if (maxVolume <= 0)
				return;
			_graphics.DrawString(maxVolume.ToString("#,0"), _font, Brushes.Black, rect.Right + 2, rect.Top);
			float width = Math.Max(1, _barWidth * 0.6f);
			for (int i = 0; i < _window; i++)
			{
				// For example, a volume half of the maximum fills half the pane height.
				float height = point(i).volume / maxVolume * rect.Height;
				_graphics.FillRectangle(Brushes.SteelBlue, xOf(i) - width / 2, rect.Bottom - height, width, height);
			}
		}

		private void drawRSI(Rectangle rect)
		{
			drawPane(rect);
			// A fixed 0 to 100 scale with reference lines at 30 and 70.
			ScaleY scaleY = new ScaleY(0, 100, rect.Top, rect.Bottom);
			foreach (int level in new int[] { 30, 70 })
			{
				float y = scaleY.GetY(level);
				_graphics.DrawLine(Pens.LightGray, rect.Left, y, rect.Right, y);
				_graphics.DrawString(level.ToString(), _font, Brushes.Black, rect.Right + 2, y - 6);
			}
			_graphics.DrawString("RSI " + RSI_PERIOD, _font, Brushes.Black, rect.Left + 2, rect.Top + 2);
			// Note the argument order here: period, window, then start.
			drawSeries(_root.RSI(_points, RSI_PERIOD, _window, _startPos), Pens.Purple, scaleY);
		}

		private void drawDates(int y)
		{
			// About one date every 60 pixels.
			int step = (int)(60 / _barWidth) + 1;
			string format = _dateType == DateType.MONTH ? "MMM yy" : "MM/dd/yy";
			// With a bar width of 6.15, 60 / 6.15 truncates to 9, so every 10th bar gets a date.
			// Bars wider than 60 pixels get a date each.
			for (int i = 0; i < _window; i += step)
			{
				float x = xOf(i);
				_graphics.DrawLine(Pens.Gray, x, y - 2, x, y + 2);
				_graphics.DrawString(point(i).date.ToString(format), _font, Brushes.Black, x - 2, y + 2);
			}
		}

		private void drawPane(Rectangle rect)
		{
			_graphics.FillRectangle(Brushes.White, rect);
			_graphics.DrawRectangle(Pens.Gray, rect);
		}

		/// <summary>
		/// Joins neighbouring values; -1 (too little history) is left out.
		/// </summary>
		private void drawSeries(ArrayList values, Pen pen, ScaleY scaleY)
		{
			// Stops at the window even when values holds more entries, and draws a segment only
			// when both ends are known.
			for (int i = 1; i < values.Count && i < _window; i++)
			{
				float v0 = (float)values[i - 1];
				float v1 = (float)values[i];
				if (v0 != -1 && v1 != -1)
					_graphics.DrawLine(pen, xOf(i - 1), scaleY.GetY(v0), xOf(i), scaleY.GetY(v1));
			}
		}
	}
}
