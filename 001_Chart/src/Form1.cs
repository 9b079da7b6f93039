/*
 * Main trading window that ties the chart, order entry and simulated clock to the shared state in
 * Manager. On load it fills the symbol list, asks the registration service, hides or shows the
 * Register menu and fills every view. Picking a symbol loads that stock if needed and redraws the
 * chart with the current chart options. Submit checks the input, builds an Order, processes it and
 * logs the result. Next Day moves the clock. Every action ends in refreshViews, which reads
 * positions, orders, history, price and balance again from Manager.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Chart
{
	/// <summary>
	/// The main window: the watch list, the chart with its options, the order entry, the
	/// simulated clock, positions, open orders and the history log.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuStocks;
		private System.Windows.Forms.MenuItem menuWatchList;
		private System.Windows.Forms.MenuItem menuHistory;
		private System.Windows.Forms.MenuItem menuRegister;
		private System.Windows.Forms.MenuItem menuUnlock;
		private System.Windows.Forms.MenuItem menuPay;
		private System.Windows.Forms.ListBox lstSymbols;
		private ChartCtrl chartCtrl1;
		private ChartOptions chartOptions1;
		private System.Windows.Forms.GroupBox groupBoxOrder;
		private System.Windows.Forms.ComboBox cmbAction;
		private System.Windows.Forms.ComboBox cmbType;
		private System.Windows.Forms.TextBox txtShares;
		private System.Windows.Forms.TextBox txtPrice;
		private System.Windows.Forms.Label lblLast;
		private System.Windows.Forms.Button btnSubmit;
		private System.Windows.Forms.Button btnNextDay;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.Label lblBalance;
		private System.Windows.Forms.Label lblNetWorth;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPositions;
		private System.Windows.Forms.TabPage tabOrders;
		private System.Windows.Forms.TabPage tabHistory;
		private System.Windows.Forms.DataGridView gridPositions;
		private ctrlOpenOrders ctrlOpenOrders1;
		private ctrlHistory ctrlHistory1;

		/// <summary>
		/// One instance handles the KeyDown and KeyPress events of both the shares box and the
		/// price box.
		/// </summary>
		private BlockBadUserInput _blockBadUserInput = new BlockBadUserInput();
		/// <summary>
		/// Symbol on the chart. It stays null until a stock whose data is loaded has been picked,
		/// and submitting orders and the last-price label both depend on it.
		/// </summary>
		private string _symbol;
		/// <summary>
		/// Set only after redraw has drawn a graph. Next Day reloads the chart only when it is set,
		/// and the line-drawing modes are switched on only when it is set.
		/// </summary>
		private bool _isChartShown;

		public Form1()
		{
			InitializeComponent();
			// Runs after InitializeComponent, so the form is reachable through Manager only once
			// its controls exist.
			Manager.MainForm = this;
		}

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuStocks = new System.Windows.Forms.MenuItem("&Stocks");
			this.menuWatchList = new System.Windows.Forms.MenuItem("&Watch List...", new System.EventHandler(this.menuWatchList_Click));
			this.menuHistory = new System.Windows.Forms.MenuItem("&History...", new System.EventHandler(this.menuHistory_Click));
			this.menuRegister = new System.Windows.Forms.MenuItem("&Register");
			this.menuUnlock = new System.Windows.Forms.MenuItem("&Unlock Program...", new System.EventHandler(this.menuUnlock_Click));
			this.menuPay = new System.Windows.Forms.MenuItem("&Pay Now...", new System.EventHandler(this.menuPay_Click));
			this.lstSymbols = new System.Windows.Forms.ListBox();
			this.chartCtrl1 = new ChartCtrl();
			this.chartOptions1 = new ChartOptions();
			this.groupBoxOrder = new System.Windows.Forms.GroupBox();
			this.cmbAction = new System.Windows.Forms.ComboBox();
			this.cmbType = new System.Windows.Forms.ComboBox();
			this.txtShares = new System.Windows.Forms.TextBox();
			this.txtPrice = new System.Windows.Forms.TextBox();
			this.lblLast = new System.Windows.Forms.Label();
			this.btnSubmit = new System.Windows.Forms.Button();
			this.btnNextDay = new System.Windows.Forms.Button();
			this.lblStatus = new System.Windows.Forms.Label();
			this.lblDate = new System.Windows.Forms.Label();
			this.lblBalance = new System.Windows.Forms.Label();
			this.lblNetWorth = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPositions = new System.Windows.Forms.TabPage("Positions");
			this.tabOrders = new System.Windows.Forms.TabPage("Open Orders");
			this.tabHistory = new System.Windows.Forms.TabPage("History");
			this.gridPositions = new System.Windows.Forms.DataGridView();
			this.ctrlOpenOrders1 = new ctrlOpenOrders();
			this.ctrlHistory1 = new ctrlHistory();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menuStocks, this.menuRegister});
			this.menuStocks.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menuWatchList, this.menuHistory});
			this.menuRegister.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menuUnlock, this.menuPay});
			// 
			// lstSymbols
			// 
			this.lstSymbols.Location = new System.Drawing.Point(8, 8);
			this.lstSymbols.Name = "lstSymbols";
			this.lstSymbols.Size = new System.Drawing.Size(96, 420);
			this.lstSymbols.SelectedIndexChanged += new System.EventHandler(this.lstSymbols_SelectedIndexChanged);
			// 
			// chartCtrl1
			// 
			this.chartCtrl1.Location = new System.Drawing.Point(112, 8);
			this.chartCtrl1.Name = "chartCtrl1";
			this.chartCtrl1.Size = new System.Drawing.Size(680, 420);
			// 
			// chartOptions1
			// 
			this.chartOptions1.Location = new System.Drawing.Point(800, 8);
			this.chartOptions1.Name = "chartOptions1";
			this.chartOptions1.ChartLayoutSelectorChanged += new ChartLayoutCommandEventHandler(this.chartOptions1_ChartLayoutSelectorChanged);
			this.chartOptions1.GraphRefreshChanged += new System.EventHandler(this.chartOptions1_GraphRefreshChanged);
			this.chartOptions1.DrawHorizontalLineClicked += new System.EventHandler(this.chartOptions1_DrawHorizontalLineClicked);
			this.chartOptions1.DrawLineClicked += new System.EventHandler(this.chartOptions1_DrawLineClicked);
			this.chartOptions1.RemoveLastLineClicked += new System.EventHandler(this.chartOptions1_RemoveLastLineClicked);
			this.chartOptions1.RemoveAllLinesClicked += new System.EventHandler(this.chartOptions1_RemoveAllLinesClicked);
			// 
			// groupBoxOrder
			// 
			this.groupBoxOrder.Location = new System.Drawing.Point(8, 436);
			this.groupBoxOrder.Name = "groupBoxOrder";
			this.groupBoxOrder.Size = new System.Drawing.Size(296, 300);
			this.groupBoxOrder.Text = "Order";
			this.addLabel("Action", 24);
			this.addLabel("Type", 52);
			this.addLabel("Shares", 80);
			this.addLabel("Price", 108);
			this.cmbAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAction.Items.AddRange(new object[] {OrderAction.Buy, OrderAction.Sell, OrderAction.SellShort, OrderAction.BuyToCover});
			this.cmbAction.Location = new System.Drawing.Point(72, 20);
			this.cmbAction.Name = "cmbAction";
			this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbType.Items.AddRange(new object[] {OrderType.Market, OrderType.Limit, OrderType.Stop});
			this.cmbType.Location = new System.Drawing.Point(72, 48);
			this.cmbType.Name = "cmbType";
			this.txtShares.Location = new System.Drawing.Point(72, 76);
			this.txtShares.Name = "txtShares";
			this.txtShares.KeyDown += new System.Windows.Forms.KeyEventHandler(this._blockBadUserInput.CheckIfInteger);
			this.txtShares.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._blockBadUserInput.AcceptNumeric);
			this.txtPrice.Location = new System.Drawing.Point(72, 104);
			this.txtPrice.Name = "txtPrice";
			this.txtPrice.KeyDown += new System.Windows.Forms.KeyEventHandler(this._blockBadUserInput.CheckIfFloat);
			this.txtPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._blockBadUserInput.AcceptNumeric);
			this.lblLast.Location = new System.Drawing.Point(180, 106);
			this.lblLast.Name = "lblLast";
			this.lblLast.Size = new System.Drawing.Size(110, 20);
			this.btnSubmit.Location = new System.Drawing.Point(72, 134);
			this.btnSubmit.Name = "btnSubmit";
			this.btnSubmit.Size = new System.Drawing.Size(100, 24);
			this.btnSubmit.Text = "Submit Order";
			this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
			this.btnNextDay.Location = new System.Drawing.Point(180, 134);
			this.btnNextDay.Name = "btnNextDay";
			this.btnNextDay.Size = new System.Drawing.Size(100, 24);
			this.btnNextDay.Text = "Next Day";
			this.btnNextDay.Click += new System.EventHandler(this.btnNextDay_Click);
			this.lblStatus.ForeColor = System.Drawing.Color.Maroon;
			this.lblStatus.Location = new System.Drawing.Point(8, 164);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(280, 48);
			this.lblDate.Location = new System.Drawing.Point(8, 216);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(280, 20);
			this.lblBalance.Location = new System.Drawing.Point(8, 240);
			this.lblBalance.Name = "lblBalance";
			this.lblBalance.Size = new System.Drawing.Size(280, 20);
			this.lblNetWorth.Location = new System.Drawing.Point(8, 264);
			this.lblNetWorth.Name = "lblNetWorth";
			this.lblNetWorth.Size = new System.Drawing.Size(280, 20);
			this.groupBoxOrder.Controls.AddRange(new System.Windows.Forms.Control[] {this.cmbAction, this.cmbType, this.txtShares, this.txtPrice, this.lblLast, this.btnSubmit, this.btnNextDay, this.lblStatus, this.lblDate, this.lblBalance, this.lblNetWorth});
			// 
			// tabControl1
			// 
			this.tabControl1.Location = new System.Drawing.Point(312, 436);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Size = new System.Drawing.Size(664, 326);
			this.tabControl1.TabPages.AddRange(new System.Windows.Forms.TabPage[] {this.tabPositions, this.tabOrders, this.tabHistory});
			this.gridPositions.AllowUserToAddRows = false;
			this.gridPositions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridPositions.Name = "gridPositions";
			this.gridPositions.ReadOnly = true;
			this.tabPositions.Controls.Add(this.gridPositions);
			this.ctrlOpenOrders1.Name = "ctrlOpenOrders1";
			this.tabOrders.Controls.Add(this.ctrlOpenOrders1);
			this.ctrlHistory1.Name = "ctrlHistory1";
			this.tabHistory.Controls.Add(this.ctrlHistory1);
			// 
			// Form1
			// 
			this.ClientSize = new System.Drawing.Size(984, 770);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.lstSymbols, this.chartCtrl1, this.chartOptions1, this.groupBoxOrder, this.tabControl1});
			this.Menu = this.mainMenu1;
			this.Name = "Form1";
			this.Text = "Virtual Stock Trader";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Puts a caption for one order row 2 pixels below y at x 8. For example, Action at 24 gets
		/// a label top of 26 beside cmbAction at 20.
		/// </summary>
		private void addLabel(string text, int y)
		{
			Label label = new Label();
			label.Location = new System.Drawing.Point(8, y + 2);
			label.Size = new System.Drawing.Size(60, 20);
			label.Text = text;
			this.groupBoxOrder.Controls.Add(label);
		}

		[STAThread]
		static void Main()
		{
			// Mono reads the <defaultProxy> setting at the first web request and no longer finds it
			// once System.Web has been used (the payment page), so it is read before anything else.
			System.Net.WebRequest.DefaultWebProxy.ToString();
			Application.Run(new Form1());
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
			chartOptions1.Init();
			// Makes Buy and Market the defaults. btnSubmit_Click casts SelectedItem to an enum,
			// and that cast would throw if nothing were selected.
			cmbAction.SelectedIndex = 0;
			cmbType.SelectedIndex = 0;
			LoadSymbolListBox();
			// Passing true also records the first run and usage. This call must come before
			// showFeatures, which reads the IsFeaturesEnabled value it sets.
			Manager.ContactWebService(this, true);
			showFeatures();
			refreshViews();
		}

		public void LoadSymbolListBox()
		{
			// The list is cleared first, so reloading after the watch list changes gives no
			// duplicate symbols.
			lstSymbols.Items.Clear();
			lstSymbols.Items.AddRange(Manager.Symbols.ToArray());
		}

		/// <summary>
		/// Asks the registration service whether the program is paid, and offers the unlock and
		/// payment screens only while it is not.
		/// </summary>
		public void CheckFeatures()
		{
			Manager.ContactWebService(this, false);
			showFeatures();
		}

		private void showFeatures()
		{
			menuRegister.Visible = !Manager.IsFeaturesEnabled;
		}

		private void lstSymbols_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string symbol = (string)lstSymbols.SelectedItem;
			if (symbol == null)
				return;
			// If the stock is not loaded, a modal loading dialog opens. The second check covers a
			// failed load, which returns and leaves _symbol and the chart as they were.
			if (Manager.GetStock(symbol) == null)
				new FormStockLoading(symbol).ShowDialog(this);
			if (Manager.GetStock(symbol) == null)
				return;
			_symbol = symbol;
			chartCtrl1.SetStock(symbol);
			redraw();
			refreshViews();
		}

		private void redraw()
		{
			ChartLib.ChartOptions options = chartOptions1.ChartOptionsObj;
			// Nothing is drawn until both a stock and chart options exist.
			if (_symbol == null || options == null)
				return;
			chartCtrl1.ChartOptionsObj = options;
			chartCtrl1.LoadGraph();
			_isChartShown = true;
		}

		private void btnSubmit_Click(object sender, System.EventArgs e)
		{
			int shares;
			float price = 0;
			OrderType orderType = (OrderType)cmbType.SelectedItem;
			// Checks run in order and only the first failure is shown: a stock is chosen, shares
			// parse as a whole number above zero, and any non-market order has a price. Market
			// orders keep price 0.
			if (_symbol == null)
				lblStatus.Text = "Choose a stock from the list first.";
			else if (!Int32.TryParse(txtShares.Text, out shares) || shares <= 0)
				lblStatus.Text = "Shares must be a whole number above zero.";
			else if (orderType != OrderType.Market && !Single.TryParse(txtPrice.Text, out price))
				lblStatus.Text = "Limit and stop orders need a price.";
			else
			{
				Order order = new Order(_symbol, (OrderAction)cmbAction.SelectedItem, orderType, shares, price);
				// Whatever text ProcessSingleOrder returns is shown and also logged under the
				// current simulated date.
				lblStatus.Text = new ProcessOrders().ProcessSingleOrder(order);
				Manager.History.Add(Manager.IncrStocks.CurrentDate, lblStatus.Text);
				refreshViews();
			}
		}

		private void btnNextDay_Click(object sender, System.EventArgs e)
		{
			// Orders are processed and splits and dividends applied once for each new trading day.
			if (Manager.IncrStocks.IncrementDate(new DAY(1)))
			{
				// Runs only when IncrementDate reports that a loaded stock reached a new point. On
				// a weekend or a day with no data, no orders run.
				new ProcessOrders().Process();
				SplitsAdjust.AdjustPositions(Manager.IncrStocks.CurrentDate);
			}
			// Reloads the graph so it follows each stock's new CurPos, but only if a graph was
			// ever drawn.
			if (_isChartShown)
				chartCtrl1.LoadGraph();
			refreshViews();
		}

		private void refreshViews()
		{
			// Binds a newly built table on every refresh.
			gridPositions.DataSource = new DisplayPositions().PositionsDataTable;
			ctrlOpenOrders1.LoadGrid();
			ctrlHistory1.LoadGrid();
			lblLast.Text = _symbol == null ? "" : "Last: " + new GetPriceInfo().GetClosedFormat(_symbol);
			lblDate.Text = "Date: " + Manager.Balance.GetCurrentDate();
			lblBalance.Text = "Balance: " + Manager.Balance.GetBalanceFormat();
			lblNetWorth.Text = "Net Worth: " + Manager.Balance.GetNetWorthFormat();
		}

		private void chartOptions1_ChartLayoutSelectorChanged(object sender, ChartLayoutArg e)
		{
			// Passes the layout straight to the chart control without calling redraw.
			chartCtrl1.ChartLayout = e.ChartLayoutValue;
		}

		private void chartOptions1_GraphRefreshChanged(object sender, System.EventArgs e)
		{
			redraw();
		}

		private void chartOptions1_DrawHorizontalLineClicked(object sender, System.EventArgs e)
		{
			// Assigns _isChartShown, so with no chart on screen this also turns the drawing mode
			// off.
			chartCtrl1.IsDrawingResitanceLine = _isChartShown;
		}

		private void chartOptions1_DrawLineClicked(object sender, System.EventArgs e)
		{
			chartCtrl1.IsDrawingLine = _isChartShown;
		}

		private void chartOptions1_RemoveLastLineClicked(object sender, System.EventArgs e)
		{
			chartCtrl1.RemoveLastTrendLine();
		}

		private void chartOptions1_RemoveAllLinesClicked(object sender, System.EventArgs e)
		{
			chartCtrl1.RemoveAllTrendLines();
		}

		private void menuWatchList_Click(object sender, System.EventArgs e)
		{
			ManageStocks manageStocks = new ManageStocks();
			manageStocks.Owner = this;
			manageStocks.ShowDialog(this);
		}

		private void menuHistory_Click(object sender, System.EventArgs e)
		{
			new FormHistory().ShowDialog(this);
		}

		private void menuUnlock_Click(object sender, System.EventArgs e)
		{
			new FormUnlockDemo().ShowDialog(this);
		}

		private void menuPay_Click(object sender, System.EventArgs e)
		{
			new FormPayPalOld().ShowDialog(this);
		}
	}
}
