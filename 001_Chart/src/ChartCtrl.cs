/*
 * Draws a stock chart for one symbol into an offscreen bitmap that the Paint handler copies to the
 * screen, and lets the user add trend and resistance lines with the mouse. SetStock must run
 * before LoadGraph, which marks the chart as loaded and calls RefreshGraph. RefreshGraph rebuilds
 * a ManageScreenView from the stock's points up to its current position, draws it, and saves a
 * copy of the finished image. Mouse-move previews restart from that copy, so lines can follow the
 * pointer without redrawing the chart. Committed lines live in _trendLines and are passed to each
 * new ManageScreenView, so they reappear on every refresh.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging ;
using System.Windows.Forms;
using System.Collections ;

using ChartLib;
using StockLib ;

namespace Chart
{
	/// <summary>
	/// Summary description for ChartCtrl.
	/// </summary>
	public class ChartCtrl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Index of the stock's current bar; createManageView rereads it from Manager each time it
		/// builds a view.
		/// </summary>
		private int _pos ;
		private string _symbol;
		/// <summary>
		/// False until LoadGraph runs; until then RefreshGraph only clears the bitmap.
		/// </summary>
		private bool _isGraph = false ;
		/// <summary>
		/// Set by the owner to arm a single resistance-line click; OnMouseDown clears it after the
		/// line is added.
		/// </summary>
		public bool IsDrawingResitanceLine = false ;
		/// <summary>
		/// Arms two-click trend-line drawing; it is cleared once the second click lands on a
		/// different bar.
		/// </summary>
		public bool IsDrawingLine = false ;
		private ArrayList  _stockPoints;
		private ManageScreenView _manageScreenView ;
		private DateType _dateType ;
		private int _numberOfPoints = 200;
		private string _dateTypeString = "d";
		private System.DateTime _startDateGraph ;
		private bool _is50avg ;
		public bool Is50avg
		{
			set
			{
				_is50avg = value ;
			}
		}

		private ChartLib.ChartOptions _chartOptionsObj ;
		private ArrayList _trendLines = new ArrayList();
		/// <summary>
		/// The image shown by OnPaint; clearBitMap rebuilds it and mouse previews replace it with
		/// clones.
		/// </summary>
		private Bitmap _drawingArea ;
		/// <summary>
		/// Copy of the last fully drawn chart, used as the base for each preview.
		/// </summary>
		private Bitmap _orig_drawingArea ;
		private ChartLayout _chartLayout = ChartLayout.PriceOnly ;
		private ArrayList _priceInfoForms = new ArrayList() ;
		/// <summary>
		/// First point of a trend line being drawn; it is non-null between the first and second
		/// clicks.
		/// </summary>
		private MouseLine _mouseLine ;

		private System.ComponentModel.Container components = null;

		public ChartLayout ChartLayout
		{
			set
			{
				_chartLayout = value ;
			}
		}

		public int NumberOfPoints
		{
			set
			{
				_numberOfPoints = value ;
			}
		}

		/// <summary>
		/// Copies the layout, point count and date type out of the options object; the object
		/// itself is also handed to each ManageScreenView.
		/// </summary>
		public ChartLib.ChartOptions ChartOptionsObj
		{
			set
			{
				_chartOptionsObj = value ;
				_chartLayout = _chartOptionsObj.ChartLayoutType ;
				_numberOfPoints = _chartOptionsObj.NumberOfPoints ;
				_dateType = _chartOptionsObj.DateType ;
			}
		}

		/// <summary>
		/// Maps DAY, WEEK and MONTH to "d", "w" and "m"; any other value leaves the previous letter
		/// in place.
		/// </summary>
		public DateType DateType
		{
			set
			{
				_dateType = value ;

				if ( _dateType == DateType.DAY )
				{
					_dateTypeString = "d";
				}
				if ( DateType.WEEK == _dateType )
				{
					_dateTypeString = "w" ;
				}
				if ( DateType.MONTH == _dateType )
				{
					_dateTypeString = "m" ;
				}
			}
		}

		public void RemoveLastTrendLine()
		{
			if ( _trendLines.Count > 0 )
			{
				_trendLines.RemoveAt( _trendLines.Count-1 ) ;				
				RefreshGraph() ;
				Invalidate( ClientRectangle ) ;
			}
		}

		public void RemoveAllTrendLines()
		{
			_trendLines.Clear() ;
			RefreshGraph() ;
			Invalidate( ClientRectangle ) ;
		}

		public ChartCtrl()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.Name = "ChartCtrl";
			this.Size = new System.Drawing.Size(568, 456);
			this.Load += new System.EventHandler(this.ChartCtrl_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ChartCtrl_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
		}

		public void SetStock( string symbol )
		{
			_symbol = symbol ;
			_stockPoints = Manager.GetStock( symbol ).StockPoints ;
			_pos = Manager.GetStock( symbol ).CurPos ;
		}

		private void ChartCtrl_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// For weekly or monthly charts, StockDataConverter merges the daily points up to the
		/// current bar, and the last merged bar becomes the window's end. Daily charts use the
		/// points and _pos directly. In each case CalcStartPos picks the start and window for
		/// _numberOfPoints bars.
		/// </summary>
		private ManageScreenView createManageView( Graphics graphics )
		{
			_pos = Manager.GetStock( _symbol ).CurPos ;

			ArrayList stocks;
			ManageScreenView manageInfo;

			if ( DateType.WEEK == _dateType )
			{
				StockDataConverter stockDataConverter = new StockDataConverter( _stockPoints ) ;
				stocks = stockDataConverter.GetWeekData( _pos );
				int pos = stocks.Count - 1 ;

				manageInfo = new ManageScreenView( 
					stocks , 
					CalcStartPos.GetStartPos( stocks, pos, _numberOfPoints ), 
					ClientRectangle, 
					_dateType,
					CalcStartPos.GetWindow(stocks, pos, _numberOfPoints ),
					_chartOptionsObj,
					graphics,
					_trendLines ) ;
			}
			else if ( DateType.MONTH == _dateType )
			{
				StockDataConverter stockDataConverter = new StockDataConverter( _stockPoints ) ;
				stocks = stockDataConverter.GetMonthData( _pos );
				int pos = stocks.Count - 1 ;

				manageInfo = new ManageScreenView( 
					stocks , 
					CalcStartPos.GetStartPos( stocks, pos, _numberOfPoints ), 
					ClientRectangle, 
					_dateType,
					CalcStartPos.GetWindow(stocks, pos, _numberOfPoints ),
					_chartOptionsObj,
					graphics,
					_trendLines ) ;
			}
			else
			{
                manageInfo= new ManageScreenView( 
					_stockPoints ,
					CalcStartPos.GetStartPos( _stockPoints, _pos, _numberOfPoints ), 
					ClientRectangle, 
					_dateType,
					CalcStartPos.GetWindow(_stockPoints, _pos, _numberOfPoints ),
					_chartOptionsObj,
					graphics,
					_trendLines ) ;
			}

			return manageInfo ;
		}

		/// <summary>
		/// Always starts from a fresh cyan bitmap, so a refresh with no loaded graph shows an empty
		/// area.
		/// </summary>
		public void RefreshGraph()
		{
			clearBitMap() ;
			Graphics graphicsPanel;

			graphicsPanel = Graphics.FromImage( _drawingArea );

			if ( ! _isGraph )
			{
				graphicsPanel.Dispose() ;
				return ;
			}

			_manageScreenView = createManageView( graphicsPanel ) ;
			_manageScreenView.IsVolumeChart = true;
			_manageScreenView.ChartLayoutArg = _chartLayout ;
			_manageScreenView.Draw() ;

			graphicsPanel.Dispose() ;
			// This snapshot is taken after the full draw, for the mouse previews to restart from.
			// The one it replaces is released.
			if ( _orig_drawingArea != null )
			{
				_orig_drawingArea.Dispose() ;
			}
			_orig_drawingArea = (Bitmap)_drawingArea.Clone() ;
		}

		/// <summary>
		/// _startDateGraph is set back by the calendar span of the requested bars: 200 daily bars
		/// go back 200*7/5 = 280 days, 200 weekly bars go back 1400 days, and 200 monthly bars go
		/// back 200 months.
		/// </summary>
		public void LoadGraph()
		{
			_isGraph = true ;

			if ( _dateType == DateType.DAY )
			{
				_startDateGraph = System.DateTime.Now.AddDays( -_numberOfPoints*7/5);
			}
			else if ( _dateType == DateType.MONTH )
			{
				_startDateGraph =  System.DateTime.Now.AddMonths( -_numberOfPoints);
			}
			else if ( _dateType == DateType.WEEK )
			{
				_startDateGraph =  System.DateTime.Now.AddDays( -_numberOfPoints*7);
			}

			RefreshGraph() ;
			Invalidate( ClientRectangle ) ;
		}

		/// <summary>
		/// Closes every open price dialog, then reloads the chart only if one was already loaded.
		/// </summary>
		private void onCheckChanged(object sender, System.EventArgs e)
		{
			closePriceInfoForms() ;

			if ( ! _isGraph )
			{
				return ;
			}

			LoadGraph() ;
		}

		private void closePriceInfoForms()
		{
			foreach( PriceInfoDialog priceInfoDialog in _priceInfoForms )
			{
				priceInfoDialog.Close() ;
			}

			_priceInfoForms.Clear() ;
		}

		private void clearBitMap()
		{
			// A new bitmap is made on every call, sized to the client area, and the old one is
			// released. A zero width or height makes the Bitmap constructor throw.
			if ( _drawingArea != null )
			{
				_drawingArea.Dispose() ;
			}
			_drawingArea= new Bitmap(ClientRectangle.Width,  ClientRectangle.Height, PixelFormat.Format24bppRgb );
			Graphics graphicsPanel = Graphics.FromImage( _drawingArea );
			graphicsPanel.FillRectangle(Brushes.Cyan, ClientRectangle );
			graphicsPanel.Dispose() ;
		}

		/// <summary>
		/// Creates a blank bitmap if nothing has been drawn yet, then copies the client-sized
		/// region of the bitmap onto the control.
		/// </summary>
		private void OnPaint(object sender, PaintEventArgs e)
		{
			if ( _drawingArea == null )
			{
				clearBitMap() ;
			}

			e.Graphics.DrawImage( _drawingArea, 0, 0, ClientRectangle, GraphicsUnit.Pixel);				
		}

		private void ChartCtrl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ( IsDrawingResitanceLine )
			{
				// Restarts from the clean chart and draws the horizontal preview at the pointer's
				// height. Nothing is stored until the click. The previous preview is released.
				_drawingArea.Dispose() ;
				_drawingArea = (Bitmap)_orig_drawingArea.Clone() ;

				Graphics graphicsPanel = Graphics.FromImage( _drawingArea );
				graphicsPanel.DrawLine( Pens.DarkGreen, 
					new PointF( 0,  e.Y), new PointF( _drawingArea.Width,  e.Y ) ) ;
				graphicsPanel.Dispose() ;
				this.Invalidate( this.ClientRectangle ) ;
			}

			if ( IsDrawingLine )
			{
				// The preview waits for the first click, which sets _mouseLine, and for a bar
				// under the pointer; when the pointer is between bars, nothing is redrawn.
				if ( _mouseLine != null )
				{
					StockPoint stockPoint ;
					stockPoint = _manageScreenView.GetPointByXPos( e.X ) ;
					if ( stockPoint != null )
					{
						_drawingArea.Dispose() ;
						_drawingArea = (Bitmap)_orig_drawingArea.Clone() ;

						Graphics graphicsPanel = Graphics.FromImage( _drawingArea );
						_mouseLine.AddPoint( new Point( e.X, e.Y), stockPoint.Pos ) ;
						_mouseLine.Draw( graphicsPanel, Pens.DarkGreen) ;
						graphicsPanel.Dispose() ;

						this.Invalidate( this.ClientRectangle ) ;
					}
				}
			}
		}

		private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The click's height becomes a stored resistance line via the view, and the chart is
			// rebuilt so the line becomes part of the saved image.
			if ( IsDrawingResitanceLine )
			{
				TrendLines trendLine = _manageScreenView.GetResistanceLine( e.Y ) ;
				_trendLines.Add( trendLine ) ;
				RefreshGraph() ;
				this.Invalidate( this.ClientRectangle ) ;
				IsDrawingResitanceLine = false ;
				return ;
			}

			if ( IsDrawingLine )
			{
				manageDrawingLineClicks( new Point( e.X, e.Y )) ;
				return ;
			}

			// A plain click opens a topmost price dialog for the bar under the pointer, placed at
			// the click offset from the parent form's desktop location. Each dialog is tracked so
			// closePriceInfoForms can close it later.
			if ( _manageScreenView != null )
			{
				StockPoint stockPoint ;
				stockPoint = _manageScreenView.GetPointByXPos( e.X ) ;

				if ( stockPoint == null ) 
				{
					return ;
				}
				PriceInfoDialog priceInfoDialog = new PriceInfoDialog();
				priceInfoDialog.SetPriceInfo( stockPoint ) ;
				priceInfoDialog.TopMost = true ;
				priceInfoDialog.SetDesktopLocation( 
					e.X + ParentForm.DesktopLocation.X, 
					e.Y + ParentForm.DesktopLocation.Y ) ;
				priceInfoDialog.Visible = true ;
				_priceInfoForms.Add( priceInfoDialog ) ;
			}
		}

		private void manageDrawingLineClicks( Point  mousePoint)
		{
			StockPoint stockPoint ;
			stockPoint = _manageScreenView.GetPointByXPos( mousePoint.X ) ;

			if ( stockPoint == null )
			{
				return ;
			}

			// start
			if ( _mouseLine == null )
			{
				_mouseLine = new MouseLine() ;
				_mouseLine.AddPoint( mousePoint, stockPoint.Pos ) ;
				return ;
			}

			// A second click on the same bar as the first is ignored, and the line stays pending.
			// On a different bar, the view turns the two screen points and bar positions into a
			// TrendLines, the chart is redrawn, and drawing mode ends.
			if ( _manageScreenView.GetPointByXPos( _mouseLine.Point1.X ).Pos != 
				_manageScreenView.GetPointByXPos( mousePoint.X ).Pos )
			{
				TrendLines trendLine = _manageScreenView.GetLine( _mouseLine.Point1,
					mousePoint,
					_mouseLine.StockPos1,
					_manageScreenView.GetPointByXPos( mousePoint.X ).Pos );

				_trendLines.Add( trendLine ) ;

				RefreshGraph() ;
				_mouseLine = null ;
				IsDrawingLine = false ;
				this.Invalidate( this.ClientRectangle ) ;
			}
		}
	}
}
