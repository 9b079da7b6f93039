/*
 * Implements a three-tab options panel (Layout, Statistics, Trend Lines) whose radio buttons,
 * check boxes and text boxes a host reads through properties. ChartOptionsObj validates the text
 * boxes in a fixed order and, if they pass, packs them into a ChartLib.ChartOptions. Validation
 * errors collect in _errorMessage and are shown and cleared at each checkpoint. Button clicks do
 * no drawing here; they are forwarded to the host through the public events. Reading ChartLayout,
 * or ChartOptionsObj which reads it, also raises ChartLayoutSelectorChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using ChartLib;

namespace Chart
{
	public class ChartOptions : System.Windows.Forms.UserControl
	{	
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabPageLayout;
		private System.Windows.Forms.TabPage tabPageStatistics;
		private System.Windows.Forms.Button btnRedraw;
		private System.Windows.Forms.TextBox txtPoints;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.RadioButton rdDay;
		private System.Windows.Forms.RadioButton rdMonth;
		private System.Windows.Forms.RadioButton rdWeek;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton rdWithRSI;
		private System.Windows.Forms.RadioButton rdWithVolume;
		private System.Windows.Forms.RadioButton rdPriceOnly;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtPeriodAvg1;
		private ctrlLine ctrlLineAvg1;
		private ctrlLine ctrlLine20Pt;
		private System.Windows.Forms.CheckBox chkDisplayAvg1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtBandPeriod;
		private System.Windows.Forms.CheckBox chkShowBand;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtPeriodAvg2;
		private ctrlLine ctrlLineAvg2;
		private ctrlLine ctrlLine2;
		private System.Windows.Forms.CheckBox chkDisplayAvg2;
		private System.Windows.Forms.TabPage tabPageTrendLines;
		private System.Windows.Forms.GroupBox groupBoxRemoveLines;
		private System.Windows.Forms.Button buttonClearAllLines;
		private System.Windows.Forms.Button buttonRemoveLine;
		private System.Windows.Forms.GroupBox groupBoxDraw;
		private System.Windows.Forms.Button buttonDrawLine;
		private System.Windows.Forms.Button buttonHorizontalLine;

		/// <summary>
		/// Backing delegates for the public events declared further down; the click handlers at the
		/// end of the class invoke them directly.
		/// </summary>
		private ChartLayoutCommandEventHandler ChartLayoutSelectorChangedEvent;
		private System.EventHandler GraphRefreshEvent;
		private System.EventHandler DrawHorizontalLineEvent;
		private System.EventHandler DrawLineEvent;
		private System.EventHandler RemoveLastLineEvent;
		private System.EventHandler RemoveAllLinesEvent;

		private System.ComponentModel.Container components;


				/// <summary>
				/// Appends to the pending error text, putting CRLF between messages but not before
				/// the first one. For example, two calls with "A" and "B" leave "A\r\nB".
				/// </summary>
				protected void addErrorMessage (string message)
		{
			if (_errorMessage.Length > 0)
			{
				_errorMessage += ChartOptions.CRLF;
			}

			_errorMessage += message;
		}

		/// <summary>
		/// Shows any pending errors in one message box and empties the buffer, so each checkpoint
		/// in ChartOptionsObj reports only the errors gathered since the last checkpoint. It
		/// returns true when a box was shown, which tells the caller to abort.
		/// </summary>
		protected bool displayErrorMessage ()
		{
			if (_errorMessage.Length == 0)
			{
				return false;
			}
			else
			{
				MessageBox.Show (_errorMessage);
				_errorMessage = "";
				return true;
			}
		}
	

		BlockBadUserInput _blockBadUserInput = new BlockBadUserInput();
		string _errorMessage = "";
		const string CRLF = "\r\n";
		ChartLayout _chartLayout;
		/// <summary>
		/// Last value returned by NumberOfPoints. The getter overwrites it on every read, so it
		/// never holds a value past one read.
		/// </summary>
		int _numberOfPoints;


		public ChartOptions()
		{
			InitializeComponent();
		}

		/// <summary>
		/// When several radios are tested, a later match overrides an earlier one (PriceOnly, then
		/// WithRSI, then WithVolume). If none is checked, _chartLayout keeps its previous value.
		/// The event is raised on every call, even when the layout is unchanged.
		/// </summary>
		private void setChartLayoutOption ()
		{
			if (this.rdPriceOnly.Checked)
				this._chartLayout = ChartLayout.PriceOnly;
			if (this.rdWithRSI.Checked)
				this._chartLayout = ChartLayout.WithRSI;
			if (this.rdWithVolume.Checked)
				this._chartLayout = ChartLayout.WithVolume;

			OnChartLayoutSelectorChanged(new ChartLayoutArg (this._chartLayout));
		}

		/// <summary>
		/// Returns the parsed point count, or 40 when the text is blank or not an integer. For
		/// example, "12" gives 12 and "x" gives 40. Unlike ChartOptionsObj, this getter does not
		/// enforce the 5 to 90 range.
		/// </summary>
		public int NumberOfPoints
		{
			get
			{
				// This assignment is overwritten right away: Int32.Parse of blank text throws, so
				// the catch below sets 40 again.
				if (this.txtPoints.Text.Trim().Length == 0)
					this._numberOfPoints = 40;

				try
				{
					this._numberOfPoints = Int32.Parse(this.txtPoints.Text.Trim());
				}
				catch
				{
					// set value to default
					this._numberOfPoints = 40;
				}

				return this._numberOfPoints;
			}
		}

		/// <summary>
		/// Reading this property has a side effect. It re-reads the radio buttons and raises
		/// ChartLayoutSelectorChanged.
		/// </summary>
		public ChartLib.ChartLayout ChartLayout
		{
			get
			{
				this.setChartLayoutOption();
				return this._chartLayout;
			}
		}


		/// <summary>
		/// Reading this property changes the text box as a side effect. Unparsable text is replaced
		/// with "20", average 1's default in Init.
		/// </summary>
		public int PeriodAvg1
		{
			get
			{
				int period_avg;
				try
				{
					period_avg = Int32.Parse(this.txtPeriodAvg1.Text);
				}
				catch
				{
					period_avg = 20;
					this.txtPeriodAvg1.Text = period_avg.ToString();
				}

				return period_avg;
			}
		}


		/// <summary>
		/// Unparsable text is replaced with "50" in the text box, average 2's default in Init.
		/// </summary>
		public int PeriodAvg2
		{
			get
			{
				int period_avg;
				try
				{
					period_avg = Int32.Parse(this.txtPeriodAvg2.Text);
				}
				catch
				{
					period_avg = 50;
					this.txtPeriodAvg2.Text = period_avg.ToString();
				}

				return period_avg;
			}
		}

		/// <summary>
		/// Set by Init. ChartOptionsObj checks it so the default texts are written only the first
		/// time it runs.
		/// </summary>
		bool isInit = false;

		/// <summary>
		/// Writes the default texts for the point count (40) and the two average periods (20 and
		/// 50). Calling it again overwrites whatever the user typed in those boxes.
		/// </summary>
		public void Init ()
		{
			txtPoints.Text = "40";
			txtPeriodAvg1.Text = "20";
			txtPeriodAvg2.Text = "50";
			isInit = true;
		}

		/// <summary>
		/// Checks the inputs in four stages: band period, point count, average 1, average 2. After
		/// each stage, any error is shown, the offending box is cleared and focused, and null is
		/// returned, so callers must handle null. Periods whose Display box is unchecked are not
		/// parsed and are passed as 0. For example, with the band unchecked, points "30" and only
		/// average 1 checked with "20", the result carries 0, 30, 20 and 0.
		/// </summary>
		public ChartLib.ChartOptions ChartOptionsObj
		{
			get
			{
				if (!isInit) Init();
				int period_band = 0;
				int npoints = 0;
				int period_avg1 = 0;
				int period_avg2 = 0;

				// The band period is checked only when the band is displayed. Blank text and
				// non-integer text give separate messages.
				if (this.chkShowBand.Checked)
				{
					if (this.txtBandPeriod.Text.Trim().Length == 0)
					{
						this.addErrorMessage ("Bollinger period can not be blank.");
					}
					else
					{
						try
						{
							period_band = Int32.Parse(this.txtBandPeriod.Text);
						}
						catch
						{
							this.addErrorMessage ("Bollinger Period must be an integer.");
						}
					}
				}

				if (displayErrorMessage())
				{
					this.txtBandPeriod.Text = "";
					this.txtBandPeriod.Focus();
					return null;
				}

				if (this.txtPoints.Text.Trim().Length == 0)
				{
					this.addErrorMessage ("Please enter number of points for the graph.");
				}
				else
				{
					try
					{
						npoints = Int32.Parse(this.txtPoints.Text);
						// Accepted point counts run from 5 to 90 inclusive. The box allows at most
						// two characters.
						if ((npoints < 5) || (npoints > 90))
						{
							this.addErrorMessage ("Number of points must be an integer between 5 and 90");
						}
					}
					catch
					{
						this.addErrorMessage ("Number of points must be an integer.");
					}
				}

				if (displayErrorMessage())
				{
					this.txtPoints.Text = "";
					this.txtPoints.Focus();
					return null;
				}

				if (this.chkDisplayAvg1.Checked)
				{
					if (this.txtPeriodAvg1.Text.Trim().Length == 0)
					{
						this.addErrorMessage ("Average 1 period can not be blank.");
					}
					else
					{
						try
						{
							period_avg1 = Int32.Parse(this.txtPeriodAvg1.Text);
							// Values from 3 to 350 pass this test. Because the text box's
							// MaxLength is 2, typed input stays below 100.
							if ((period_avg1 < 3) || (period_avg1 > 350))
							{
								this.addErrorMessage ("Average 1 period must be an integer between 5 and 350.");
							}
						}
						catch
						{
							this.addErrorMessage ("Average 1 period must be an integer.");
						}
					}
				}

				if (displayErrorMessage())
				{
					this.txtPeriodAvg1.Text = "";
					this.txtPeriodAvg1.Focus();
					return null;
				}

				if (this.chkDisplayAvg2.Checked)
				{
					if (this.txtPeriodAvg2.Text.Trim().Length == 0)
					{
						this.addErrorMessage ("Average 2 period can not be blank.");
					}
					else
					{
						try
						{
							period_avg2 = Int32.Parse(this.txtPeriodAvg2.Text);
							if ((period_avg2 < 3) || (period_avg2 > 350))
							{
								this.addErrorMessage ("Average 2 period must be an integer between 5 and 350.");
							}
						}
						catch
						{
							this.addErrorMessage ("Average 2 period must be an integer.");
						}
					}
				}

				if (displayErrorMessage())
				{
					this.txtPeriodAvg2.Text = "";
					this.txtPeriodAvg2.Focus();
					return null;
				}

				// Reading this.ChartLayout here raises ChartLayoutSelectorChanged a second time as
				// part of building the result.
				return new ChartLib.ChartOptions (chkDisplayAvg1.Checked, period_avg1, chkDisplayAvg2.Checked, period_avg2, chkShowBand.Checked, period_band, this.ChartLayout, npoints, this.DateType);
			}
		}

		/// <summary>
		/// The radios are checked in the order Day, Month, Week. If none is checked, the result is
		/// DAY, the same choice the Load handler makes.
		/// </summary>
		public ChartLib.DateType DateType
		{
			get
			{
				if (rdDay.Checked) return ChartLib.DateType.DAY;
				else if (rdMonth.Checked) return ChartLib.DateType.MONTH;
				else if (rdWeek.Checked) return ChartLib.DateType.WEEK;
				else return ChartLib.DateType.DAY;
			}
		}

		public event ChartLayoutCommandEventHandler ChartLayoutSelectorChanged
		{
			// The Synchronized attribute locks each add and remove on this instance, so concurrent
			// subscriptions do not lose updates to the shared delegate field.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.ChartLayoutSelectorChangedEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.ChartLayoutSelectorChangedEvent -= value;
			}
		}

		public event EventHandler GraphRefreshChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.GraphRefreshEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.GraphRefreshEvent -= value;
			}
		}

		public event EventHandler DrawHorizontalLineClicked
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.DrawHorizontalLineEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.DrawHorizontalLineEvent -= value;
			}
		}
		public event EventHandler DrawLineClicked
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.DrawLineEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.DrawLineEvent -= value;
			}
		}
		public event EventHandler RemoveLastLineClicked
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.RemoveLastLineEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.RemoveLastLineEvent -= value;
			}
		}
		public event EventHandler RemoveAllLinesClicked
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.RemoveAllLinesEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.RemoveAllLinesEvent -= value;
			}
		}


		/// <summary>
		/// Disposes the designer's component container only on an explicit dispose (disposing
		/// true), then lets the base class release the control handles.
		/// </summary>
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageLayout = new System.Windows.Forms.TabPage();
			this.btnRedraw = new System.Windows.Forms.Button();
			this.txtPoints = new System.Windows.Forms.TextBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.rdDay = new System.Windows.Forms.RadioButton();
			this.rdMonth = new System.Windows.Forms.RadioButton();
			this.rdWeek = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rdWithRSI = new System.Windows.Forms.RadioButton();
			this.rdWithVolume = new System.Windows.Forms.RadioButton();
			this.rdPriceOnly = new System.Windows.Forms.RadioButton();
			this.tabPageStatistics = new System.Windows.Forms.TabPage();
			this.button1 = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtPeriodAvg1 = new System.Windows.Forms.TextBox();
			this.ctrlLineAvg1 = new ctrlLine();
			this.ctrlLine20Pt = new ctrlLine();
			this.chkDisplayAvg1 = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtBandPeriod = new System.Windows.Forms.TextBox();
			this.chkShowBand = new System.Windows.Forms.CheckBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtPeriodAvg2 = new System.Windows.Forms.TextBox();
			this.ctrlLineAvg2 = new ctrlLine();
			this.ctrlLine2 = new ctrlLine();
			this.chkDisplayAvg2 = new System.Windows.Forms.CheckBox();
			this.tabPageTrendLines = new System.Windows.Forms.TabPage();
			this.groupBoxRemoveLines = new System.Windows.Forms.GroupBox();
			this.buttonClearAllLines = new System.Windows.Forms.Button();
			this.buttonRemoveLine = new System.Windows.Forms.Button();
			this.groupBoxDraw = new System.Windows.Forms.GroupBox();
			this.buttonDrawLine = new System.Windows.Forms.Button();
			this.buttonHorizontalLine = new System.Windows.Forms.Button();
			this.tabControl.SuspendLayout();
			this.tabPageLayout.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPageStatistics.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.tabPageTrendLines.SuspendLayout();
			this.groupBoxRemoveLines.SuspendLayout();
			this.groupBoxDraw.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Alignment = System.Windows.Forms.TabAlignment.Left;
			this.tabControl.Controls.Add(this.tabPageLayout);
			this.tabControl.Controls.Add(this.tabPageStatistics);
			this.tabControl.Controls.Add(this.tabPageTrendLines);
			this.tabControl.Location = new System.Drawing.Point(3, 3);
			this.tabControl.Multiline = true;
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(170, 408);
			this.tabControl.TabIndex = 115;
			// 
			// tabPageLayout
			// 
			this.tabPageLayout.BackColor = System.Drawing.Color.White;
			this.tabPageLayout.Controls.Add(this.btnRedraw);
			this.tabPageLayout.Controls.Add(this.txtPoints);
			this.tabPageLayout.Controls.Add(this.groupBox4);
			this.tabPageLayout.Controls.Add(this.label2);
			this.tabPageLayout.Controls.Add(this.groupBox1);
			this.tabPageLayout.Location = new System.Drawing.Point(23, 4);
			this.tabPageLayout.Name = "tabPageLayout";
			this.tabPageLayout.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageLayout.Size = new System.Drawing.Size(143, 400);
			this.tabPageLayout.TabIndex = 0;
			this.tabPageLayout.Text = "Layout";
			// 
			// btnRedraw
			// 
			this.btnRedraw.BackColor = System.Drawing.SystemColors.Control;
			this.btnRedraw.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
			this.btnRedraw.Location = new System.Drawing.Point(22, 3);
			this.btnRedraw.Name = "btnRedraw";
			this.btnRedraw.Size = new System.Drawing.Size(80, 24);
			this.btnRedraw.TabIndex = 108;
			this.btnRedraw.Text = "Redraw Graph";
			this.btnRedraw.UseVisualStyleBackColor = false;
			this.btnRedraw.Click += new System.EventHandler(this.btnRedraw_Click);
			// 
			// txtPoints
			// 
			this.txtPoints.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtPoints.Location = new System.Drawing.Point(62, 134);
			this.txtPoints.MaxLength = 2;
			this.txtPoints.Name = "txtPoints";
			this.txtPoints.Size = new System.Drawing.Size(48, 18);
			this.txtPoints.TabIndex = 110;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.rdDay);
			this.groupBox4.Controls.Add(this.rdMonth);
			this.groupBox4.Controls.Add(this.rdWeek);
			this.groupBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox4.Location = new System.Drawing.Point(6, 45);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(112, 72);
			this.groupBox4.TabIndex = 109;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Resolution";
			// 
			// rdDay
			// 
			this.rdDay.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
			this.rdDay.Location = new System.Drawing.Point(16, 16);
			this.rdDay.Name = "rdDay";
			this.rdDay.Size = new System.Drawing.Size(64, 16);
			this.rdDay.TabIndex = 0;
			this.rdDay.TabStop = true;
			this.rdDay.Text = "Day";
			// 
			// rdMonth
			// 
			this.rdMonth.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
			this.rdMonth.Location = new System.Drawing.Point(16, 48);
			this.rdMonth.Name = "rdMonth";
			this.rdMonth.Size = new System.Drawing.Size(56, 16);
			this.rdMonth.TabIndex = 2;
			this.rdMonth.TabStop = true;
			this.rdMonth.Text = "Month";
			// 
			// rdWeek
			// 
			this.rdWeek.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
			this.rdWeek.Location = new System.Drawing.Point(16, 32);
			this.rdWeek.Name = "rdWeek";
			this.rdWeek.Size = new System.Drawing.Size(56, 16);
			this.rdWeek.TabIndex = 1;
			this.rdWeek.TabStop = true;
			this.rdWeek.Text = "Week";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
			this.label2.Location = new System.Drawing.Point(6, 134);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 16);
			this.label2.TabIndex = 107;
			this.label2.Text = "# Points";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rdWithRSI);
			this.groupBox1.Controls.Add(this.rdWithVolume);
			this.groupBox1.Controls.Add(this.rdPriceOnly);
			this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
			this.groupBox1.Location = new System.Drawing.Point(6, 158);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(112, 72);
			this.groupBox1.TabIndex = 111;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Layout";
			// 
			// rdWithRSI
			// 
			this.rdWithRSI.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rdWithRSI.Location = new System.Drawing.Point(8, 48);
			this.rdWithRSI.Name = "rdWithRSI";
			this.rdWithRSI.Size = new System.Drawing.Size(88, 16);
			this.rdWithRSI.TabIndex = 2;
			this.rdWithRSI.TabStop = true;
			this.rdWithRSI.Text = "With RSI";
			// 
			// rdWithVolume
			// 
			this.rdWithVolume.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
			this.rdWithVolume.Location = new System.Drawing.Point(8, 32);
			this.rdWithVolume.Name = "rdWithVolume";
			this.rdWithVolume.Size = new System.Drawing.Size(88, 16);
			this.rdWithVolume.TabIndex = 1;
			this.rdWithVolume.TabStop = true;
			this.rdWithVolume.Text = "With Volume";
			// 
			// rdPriceOnly
			// 
			this.rdPriceOnly.Checked = true;
			this.rdPriceOnly.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
			this.rdPriceOnly.Location = new System.Drawing.Point(8, 16);
			this.rdPriceOnly.Name = "rdPriceOnly";
			this.rdPriceOnly.Size = new System.Drawing.Size(80, 16);
			this.rdPriceOnly.TabIndex = 0;
			this.rdPriceOnly.TabStop = true;
			this.rdPriceOnly.Text = "Price Only";
			// 
			// tabPageStatistics
			// 
			this.tabPageStatistics.BackColor = System.Drawing.Color.White;
			this.tabPageStatistics.Controls.Add(this.button1);
			this.tabPageStatistics.Controls.Add(this.groupBox3);
			this.tabPageStatistics.Controls.Add(this.groupBox2);
			this.tabPageStatistics.Controls.Add(this.groupBox5);
			this.tabPageStatistics.Location = new System.Drawing.Point(23, 4);
			this.tabPageStatistics.Name = "tabPageStatistics";
			this.tabPageStatistics.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageStatistics.Size = new System.Drawing.Size(143, 400);
			this.tabPageStatistics.TabIndex = 1;
			this.tabPageStatistics.Text = "Statistics";
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.SystemColors.Control;
			this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
			this.button1.Location = new System.Drawing.Point(16, 6);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(80, 24);
			this.button1.TabIndex = 118;
			this.button1.Text = "Redraw Graph";
			this.button1.UseVisualStyleBackColor = false;
			this.button1.Click += new System.EventHandler(this.btnRedraw_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label3);
			this.groupBox3.Controls.Add(this.txtPeriodAvg1);
			this.groupBox3.Controls.Add(this.ctrlLineAvg1);
			this.groupBox3.Controls.Add(this.ctrlLine20Pt);
			this.groupBox3.Controls.Add(this.chkDisplayAvg1);
			this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox3.Location = new System.Drawing.Point(6, 127);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(112, 64);
			this.groupBox3.TabIndex = 116;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Running Avg #1";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new System.Drawing.Point(8, 40);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(40, 16);
			this.label3.TabIndex = 9;
			this.label3.Text = "Period";
			// 
			// txtPeriodAvg1
			// 
			this.txtPeriodAvg1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtPeriodAvg1.Location = new System.Drawing.Point(48, 40);
			this.txtPeriodAvg1.MaxLength = 2;
			this.txtPeriodAvg1.Name = "txtPeriodAvg1";
			this.txtPeriodAvg1.Size = new System.Drawing.Size(48, 18);
			this.txtPeriodAvg1.TabIndex = 1;
			// 
			// ctrlLineAvg1
			// 
			this.ctrlLineAvg1.Location = new System.Drawing.Point(80, 24);
			this.ctrlLineAvg1.Name = "ctrlLineAvg1";
			this.ctrlLineAvg1.Size = new System.Drawing.Size(24, 8);
			this.ctrlLineAvg1.TabIndex = 7;
			// 
			// ctrlLine20Pt
			// 
			this.ctrlLine20Pt.Location = new System.Drawing.Point(80, 48);
			this.ctrlLine20Pt.Name = "ctrlLine20Pt";
			this.ctrlLine20Pt.Size = new System.Drawing.Size(24, 8);
			this.ctrlLine20Pt.TabIndex = 6;
			// 
			// chkDisplayAvg1
			// 
			this.chkDisplayAvg1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkDisplayAvg1.Location = new System.Drawing.Point(8, 16);
			this.chkDisplayAvg1.Name = "chkDisplayAvg1";
			this.chkDisplayAvg1.Size = new System.Drawing.Size(72, 16);
			this.chkDisplayAvg1.TabIndex = 0;
			this.chkDisplayAvg1.Text = "Display";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.txtBandPeriod);
			this.groupBox2.Controls.Add(this.chkShowBand);
			this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox2.Location = new System.Drawing.Point(6, 57);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(112, 64);
			this.groupBox2.TabIndex = 115;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Bollinger Bands";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "Period";
			// 
			// txtBandPeriod
			// 
			this.txtBandPeriod.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtBandPeriod.Location = new System.Drawing.Point(48, 40);
			this.txtBandPeriod.MaxLength = 2;
			this.txtBandPeriod.Name = "txtBandPeriod";
			this.txtBandPeriod.Size = new System.Drawing.Size(40, 18);
			this.txtBandPeriod.TabIndex = 1;
			this.txtBandPeriod.Text = "14";
			// 
			// chkShowBand
			// 
			this.chkShowBand.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkShowBand.Location = new System.Drawing.Point(8, 16);
			this.chkShowBand.Name = "chkShowBand";
			this.chkShowBand.Size = new System.Drawing.Size(64, 16);
			this.chkShowBand.TabIndex = 0;
			this.chkShowBand.Text = "Display";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.label4);
			this.groupBox5.Controls.Add(this.txtPeriodAvg2);
			this.groupBox5.Controls.Add(this.ctrlLineAvg2);
			this.groupBox5.Controls.Add(this.ctrlLine2);
			this.groupBox5.Controls.Add(this.chkDisplayAvg2);
			this.groupBox5.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox5.Location = new System.Drawing.Point(6, 197);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(112, 64);
			this.groupBox5.TabIndex = 117;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Running Avg #2";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label4.Location = new System.Drawing.Point(8, 40);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(40, 16);
			this.label4.TabIndex = 11;
			this.label4.Text = "Period";
			// 
			// txtPeriodAvg2
			// 
			this.txtPeriodAvg2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtPeriodAvg2.Location = new System.Drawing.Point(48, 40);
			this.txtPeriodAvg2.MaxLength = 2;
			this.txtPeriodAvg2.Name = "txtPeriodAvg2";
			this.txtPeriodAvg2.Size = new System.Drawing.Size(48, 18);
			this.txtPeriodAvg2.TabIndex = 1;
			// 
			// ctrlLineAvg2
			// 
			this.ctrlLineAvg2.Location = new System.Drawing.Point(80, 24);
			this.ctrlLineAvg2.Name = "ctrlLineAvg2";
			this.ctrlLineAvg2.Size = new System.Drawing.Size(24, 8);
			this.ctrlLineAvg2.TabIndex = 7;
			// 
			// ctrlLine2
			// 
			this.ctrlLine2.Location = new System.Drawing.Point(80, 48);
			this.ctrlLine2.Name = "ctrlLine2";
			this.ctrlLine2.Size = new System.Drawing.Size(24, 8);
			this.ctrlLine2.TabIndex = 6;
			// 
			// chkDisplayAvg2
			// 
			this.chkDisplayAvg2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkDisplayAvg2.Location = new System.Drawing.Point(8, 16);
			this.chkDisplayAvg2.Name = "chkDisplayAvg2";
			this.chkDisplayAvg2.Size = new System.Drawing.Size(72, 16);
			this.chkDisplayAvg2.TabIndex = 0;
			this.chkDisplayAvg2.Text = "Display";
			// 
			// tabPageTrendLines
			// 
			this.tabPageTrendLines.BackColor = System.Drawing.Color.White;
			this.tabPageTrendLines.Controls.Add(this.groupBoxRemoveLines);
			this.tabPageTrendLines.Controls.Add(this.groupBoxDraw);
			this.tabPageTrendLines.Location = new System.Drawing.Point(23, 4);
			this.tabPageTrendLines.Name = "tabPageTrendLines";
			this.tabPageTrendLines.Size = new System.Drawing.Size(143, 400);
			this.tabPageTrendLines.TabIndex = 2;
			this.tabPageTrendLines.Text = "Trend Lines";
			// 
			// groupBoxRemoveLines
			// 
			this.groupBoxRemoveLines.Controls.Add(this.buttonClearAllLines);
			this.groupBoxRemoveLines.Controls.Add(this.buttonRemoveLine);
			this.groupBoxRemoveLines.Location = new System.Drawing.Point(3, 142);
			this.groupBoxRemoveLines.Name = "groupBoxRemoveLines";
			this.groupBoxRemoveLines.Size = new System.Drawing.Size(131, 107);
			this.groupBoxRemoveLines.TabIndex = 6;
			this.groupBoxRemoveLines.TabStop = false;
			this.groupBoxRemoveLines.Text = "Remove Lines";
			// 
			// buttonClearAllLines
			// 
			this.buttonClearAllLines.BackColor = System.Drawing.SystemColors.Control;
			this.buttonClearAllLines.Location = new System.Drawing.Point(9, 65);
			this.buttonClearAllLines.Name = "buttonClearAllLines";
			this.buttonClearAllLines.Size = new System.Drawing.Size(112, 23);
			this.buttonClearAllLines.TabIndex = 5;
			this.buttonClearAllLines.Text = "Clear All Lines";
			this.buttonClearAllLines.UseVisualStyleBackColor = false;
			this.buttonClearAllLines.Click += new System.EventHandler(this.buttonClearAllLines_Click);
			// 
			// buttonRemoveLine
			// 
			this.buttonRemoveLine.BackColor = System.Drawing.SystemColors.Control;
			this.buttonRemoveLine.Location = new System.Drawing.Point(9, 24);
			this.buttonRemoveLine.Name = "buttonRemoveLine";
			this.buttonRemoveLine.Size = new System.Drawing.Size(112, 23);
			this.buttonRemoveLine.TabIndex = 4;
			this.buttonRemoveLine.Text = "Remove Last Line";
			this.buttonRemoveLine.UseVisualStyleBackColor = false;
			this.buttonRemoveLine.Click += new System.EventHandler(this.buttonRemoveLine_Click);
			// 
			// groupBoxDraw
			// 
			this.groupBoxDraw.Controls.Add(this.buttonDrawLine);
			this.groupBoxDraw.Controls.Add(this.buttonHorizontalLine);
			this.groupBoxDraw.Location = new System.Drawing.Point(3, 25);
			this.groupBoxDraw.Name = "groupBoxDraw";
			this.groupBoxDraw.Size = new System.Drawing.Size(131, 100);
			this.groupBoxDraw.TabIndex = 5;
			this.groupBoxDraw.TabStop = false;
			this.groupBoxDraw.Text = "Draw Lines";
			// 
			// buttonDrawLine
			// 
			this.buttonDrawLine.BackColor = System.Drawing.SystemColors.Control;
			this.buttonDrawLine.Location = new System.Drawing.Point(9, 59);
			this.buttonDrawLine.Name = "buttonDrawLine";
			this.buttonDrawLine.Size = new System.Drawing.Size(112, 23);
			this.buttonDrawLine.TabIndex = 3;
			this.buttonDrawLine.Text = "Draw Line";
			this.buttonDrawLine.UseVisualStyleBackColor = false;
			this.buttonDrawLine.Click += new System.EventHandler(this.buttonDrawLine_Click);
			// 
			// buttonHorizontalLine
			// 
			this.buttonHorizontalLine.BackColor = System.Drawing.SystemColors.Control;
			this.buttonHorizontalLine.Location = new System.Drawing.Point(9, 19);
			this.buttonHorizontalLine.Name = "buttonHorizontalLine";
			this.buttonHorizontalLine.Size = new System.Drawing.Size(112, 23);
			this.buttonHorizontalLine.TabIndex = 2;
			this.buttonHorizontalLine.Text = "Horizontal Line";
			this.buttonHorizontalLine.UseVisualStyleBackColor = false;
			this.buttonHorizontalLine.Click += new System.EventHandler(this.buttonHorizontalLine_Click);
			// 
			// ChartOptions
			// 
			this.Controls.Add(this.tabControl);
			this.Name = "ChartOptions";
			this.Size = new System.Drawing.Size(173, 408);
			this.Load += new System.EventHandler(this.ChartOptions_Load);
			this.tabControl.ResumeLayout(false);
			this.tabPageLayout.ResumeLayout(false);
			this.tabPageLayout.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tabPageStatistics.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.tabPageTrendLines.ResumeLayout(false);
			this.groupBoxRemoveLines.ResumeLayout(false);
			this.groupBoxDraw.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs when the control loads. It selects daily resolution and colours the two average
		/// swatches, so these values override the designer defaults set in InitializeComponent.
		/// </summary>
		private void ChartOptions_Load(object sender, System.EventArgs e)
		{
			rdDay.Checked = true;
			this.ctrlLineAvg1.LineColor = Color.BlueViolet;
			this.ctrlLineAvg2.LineColor = Color.DarkOrange;
		}

		/// <summary>
		/// Event-handler shaped wrapper around setChartLayoutOption, so a layout change re-reads
		/// the radios and notifies subscribers.
		/// </summary>
		private void OnLayoutChanged(object sender, EventArgs e)
		{
			this.setChartLayoutOption();
		}

		/// <summary>
		/// Checks the delegate for null first, so raising this event with no subscribers does
		/// nothing.
		/// </summary>
		protected virtual void OnChartLayoutSelectorChanged(ChartLayoutArg e)
		{
			if (ChartLayoutSelectorChangedEvent != null)
			{
				ChartLayoutSelectorChangedEvent (this, e);
			}
		}

		/// <summary>
		/// This throws NullReferenceException when no GraphRefreshChanged handler is attached. Both
		/// Redraw Graph buttons, on the Layout and Statistics pages, are wired to it.
		/// </summary>
		private void btnRedraw_Click(object sender, System.EventArgs e)
		{
			this.GraphRefreshEvent(sender, e);
		}


		private void ctrlLine50pt_Load(object sender, System.EventArgs e)
		{
		}

		private void ctrlLine100Pnt_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The key handlers for all four numeric boxes share one BlockBadUserInput instance.
		/// KeyDown goes to CheckIfInteger and KeyPress goes to AcceptNumeric.
		/// </summary>
		private void txtPoints_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this._blockBadUserInput.CheckIfInteger(sender, e);
		}

		private void txtPoints_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			this._blockBadUserInput.AcceptNumeric(sender, e);
		}

		private void txtBandPeriod_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this._blockBadUserInput.CheckIfInteger(sender, e);
		}

		private void txtBandPeriod_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			this._blockBadUserInput.AcceptNumeric(sender, e);
		}

		private void txtPeriodAvg1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this._blockBadUserInput.CheckIfInteger(sender, e);
		}

		private void txtPeriodAvg1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			this._blockBadUserInput.AcceptNumeric(sender, e);
		}

		private void txtPeriodAvg2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this._blockBadUserInput.CheckIfInteger(sender, e);
		}

		private void txtPeriodAvg2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			this._blockBadUserInput.AcceptNumeric(sender, e);
		}

		/// <summary>
		/// Passes the button as the sender, so subscribers see which control was clicked rather
		/// than this panel.
		/// </summary>
		private void buttonHorizontalLine_Click(object sender, System.EventArgs e)
		{
			this.DrawHorizontalLineEvent(sender, e);
		}

		/// <summary>
		/// Forwards the Draw Line click to DrawLineClicked subscribers with the original sender and
		/// arguments.
		/// </summary>
		private void buttonDrawLine_Click(object sender, System.EventArgs e)
		{
			this.DrawLineEvent(sender, e);
		}

		/// <summary>
		/// Forwards the Remove Last Line click to RemoveLastLineClicked subscribers. Which line
		/// counts as the last is up to the subscriber.
		/// </summary>
		private void buttonRemoveLine_Click(object sender, System.EventArgs e)
		{
			this.RemoveLastLineEvent(sender, e);
		}

		/// <summary>
		/// Forwards the Clear All Lines click to RemoveAllLinesClicked subscribers. Nothing on this
		/// panel changes.
		/// </summary>
		private void buttonClearAllLines_Click(object sender, System.EventArgs e)
		{
			this.RemoveAllLinesEvent(sender, e);
		}
  }
}
