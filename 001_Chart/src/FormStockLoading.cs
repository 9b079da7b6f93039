/*
 * Shows a small loading window while a worker thread fetches one symbol's price history, adds it
 * to the shared Manager stock table and advances the shared date. A timer blinks the label, and it
 * closes the form once the worker sets a flag. Errors are passed back to the UI thread through
 * Invoke, and the stock that may have been added is removed again. The same file also builds a
 * positions DataTable from Manager data, filters keystrokes by pairing KeyDown checks with
 * KeyPress handlers, and fills orders by picking a broker class for each action and type pair.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Chart
{
	public class FormStockLoading : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtResults;
		private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Only the one-argument constructor sets this, so the parameterless constructor leaves it
		/// null.
		/// </summary>
		private string _symbol;
		/// <summary>
		/// The worker thread sets this after a successful load and timer1_Tick polls it, so Close
		/// runs on the UI thread within one tick.
		/// </summary>
		private bool isClose;

		public FormStockLoading(string symbol)
		{
			_symbol = symbol;
			InitializeComponent();
			
		}

		public FormStockLoading()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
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
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.txtResults = new System.Windows.Forms.TextBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Verdana", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.Maroon;
			this.label1.Location = new System.Drawing.Point(24, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(272, 56);
			this.label1.TabIndex = 0;
			this.label1.Text = "Downloading...";
			// 
			// txtResults
			// 
			this.txtResults.BackColor = System.Drawing.SystemColors.Info;
			this.txtResults.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtResults.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtResults.ForeColor = System.Drawing.Color.Red;
			this.txtResults.Location = new System.Drawing.Point(12, 8);
			this.txtResults.Multiline = true;
			this.txtResults.Name = "txtResults";
			this.txtResults.ReadOnly = true;
			this.txtResults.Size = new System.Drawing.Size(280, 48);
			this.txtResults.TabIndex = 1;
			this.txtResults.Visible = false;
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 500;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// FormStockLoading
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(298, 59);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtResults);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "FormStockLoading";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = " Loading";
			this.Load += new System.EventHandler(this.FormStockLoading_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void FormStockLoading_Load(object sender, System.EventArgs e)
		{
			// Overrides the designer's 500 ms interval, so the label blinks every 200 ms while the
			// load runs.
			timer1.Interval = 200;
			timer1.Start();
			System.Threading.Thread LoadThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.LoadStock));
			LoadThread.Start();
		}

		/// <summary>
		/// Closing is left to this handler because form methods must run on the thread that created
		/// the form, not on the worker.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			label1.Visible = !label1.Visible;

			if(isClose)
				Close();
		}

		/// <summary>
		/// Lets the worker thread hand the exception to handleLoadStockError through
		/// Control.Invoke.
		/// </summary>
		private delegate void handleLoadStockErrorCallBack(Exception error);
		
		/// <summary>
		/// Runs on the UI thread and replaces the blinking label with the read-only text box
		/// showing the error message, with no text selected.
		/// </summary>
		private void handleLoadStockError(Exception error)
		{
			label1.Visible = false;
			txtResults.Visible = true;
			txtResults.Text = error.Message;
			txtResults.SelectionLength = 0;
		}

		/// <summary>
		/// Runs on the worker thread started in FormStockLoading_Load. The history starts 200 days
		/// before Manager.StartDate.
		/// </summary>
		public void LoadStock()
		{
			try
			{
				InputOutputLib.StockData loadStock = new InputOutputLib.StockData(Manager.StartDate.AddDays(-200.0), Manager.Symbols, "d");

				StockLib.Stock stock = loadStock.LoadSingleStockFromYahoo(_symbol);
				Manager.Stocks.Add(_symbol, stock);
				Manager.IncrStocks.IncrementDate(new DAY(0));
				// Set last, so the form closes only after every step above has succeeded.
				isClose = true;
			}
			catch(Exception error)
			{
				// Stops the blinking and the polling, so the form stays open showing the error
				// until the user closes it.
				timer1.Stop();
				try
				{
					handleLoadStockErrorCallBack myCallBack = new handleLoadStockErrorCallBack(this.handleLoadStockError);			
					// Invoke blocks this thread until the handler has run on the UI thread. Any
					// exception from it, such as when the form is already gone, is swallowed.
					this.Invoke(myCallBack, new object[] {error});
				}
				catch{}
				try
				{
					// Undoes an Add that may have succeeded before a later step threw, also when
					// the error could not be shown. Any failure here is ignored.
					Manager.Stocks.Remove(_symbol);
				}
				catch
				{
				}
			}

		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}


#region Class DisplayPosition

	/// <summary>
	/// Builds its table once in the constructor, so later position or price changes show only in a
	/// newly created instance.
	/// </summary>
	public class DisplayPositions
	{
		private System.Data.DataTable _dataTable = new System.Data.DataTable("Positions");

		public System.Data.DataTable PositionsDataTable
		{
			get 
			{
				return _dataTable;
			}
			set 
			{
				_dataTable = value;	
			}
		}

		public DisplayPositions()
		{
			buildPositionsTable();
		}

		/// <summary>
		/// Takes the stock point at CurPos as the last price. Every position's symbol must
		/// therefore already be in Manager.Stocks.
		/// </summary>
		protected void buildPositionsTable()
		{
			createPositionsTable();
			foreach(Position p in Manager.Positions.GetPositionsValues) 
			{
				StockLib.Stock stock = (StockLib.Stock) Manager.Stocks[p.Symbol];
				StockLib.StockPoint point = (StockLib.StockPoint) stock.StockPoints[stock.CurPos];
				createRow(p.Symbol, p.Shares,p.AvgPrice, point.close, p.Profit(),p.Worth() );
				
			}	
		}

		/// <summary>
		/// Only Qty is typed Int32. The price columns hold preformatted strings, so they sort as
		/// text, e.g. "9.00" after "10.00".
		/// </summary>
		protected void createPositionsTable()
		{

			System.Data.DataColumn dcDataColumn = new System.Data.DataColumn();
			dcDataColumn.DataType = System.Type.GetType("System.String");
			dcDataColumn.ColumnName = "Symbol";
			_dataTable.Columns.Add(dcDataColumn);

			dcDataColumn = new System.Data.DataColumn();
			dcDataColumn.DataType = System.Type.GetType("System.Int32");
			dcDataColumn.ColumnName = "Qty";
			_dataTable.Columns.Add(dcDataColumn);
			
			dcDataColumn = new System.Data.DataColumn();
			dcDataColumn.DataType = System.Type.GetType("System.String");
			dcDataColumn.ColumnName = "Avg Price($)";
			_dataTable.Columns.Add(dcDataColumn);
			
			dcDataColumn = new System.Data.DataColumn();
			dcDataColumn.DataType = System.Type.GetType("System.String");
			dcDataColumn.ColumnName = "Last($)";
			_dataTable.Columns.Add(dcDataColumn);

			dcDataColumn = new System.Data.DataColumn();
			dcDataColumn.DataType = System.Type.GetType("System.String");
			dcDataColumn.ColumnName = "Profit(%)";
			_dataTable.Columns.Add(dcDataColumn);
			
			dcDataColumn = new System.Data.DataColumn();
			dcDataColumn.DataType = System.Type.GetType("System.String");
			dcDataColumn.ColumnName = "Worth($)";
			_dataTable.Columns.Add(dcDataColumn);

		}

		/// <summary>
		/// '#' drops a leading zero: avgPrice 0.5 gives ".50", and worth 1234567.5 gives
		/// "1,234,567.50". Profit arrives already formatted.
		/// </summary>
		protected void createRow(string symbol, int qty, float avgPrice, float last, string profit, float worth)
		{
			System.Data.DataRow newRow = _dataTable.NewRow();
			newRow["Symbol"] = symbol;
			newRow["Qty"] = qty;
			newRow["Avg Price($)"] = avgPrice.ToString("#.00");
			newRow["Last($)"] = last.ToString("#.00");
			newRow["Profit(%)"] = profit;				
			newRow["Worth($)"] = worth.ToString("###,###,###.00");;
			_dataTable.Rows.Add(newRow);
		}
	}

#endregion

#region BlockBadUserInput

	/// <summary>
	/// Each Check method runs on KeyDown and sets a flag. The matching Accept method reads that
	/// flag on the KeyPress that follows, so both must be wired to the same control.
	/// </summary>
	public class BlockBadUserInput
	{
		protected bool _nonLetter;
		protected bool _nonNumberEntered;

		public BlockBadUserInput()
		{
		}
		public void AcceptLetters(object sender, KeyPressEventArgs e)
		{
			if (_nonLetter)
			{
				// Stop the character from being entered into the control.
				e.Handled = true;
			}

		}
		/// <summary>
		/// Pressing '5' gives KeyCode D5, which is outside A–Z, Shift and Back, so the flag is set
		/// and AcceptLetters drops the character.
		/// </summary>
		public void CheckIfLetter(object sender, KeyEventArgs e)
		{
			_nonLetter = false;
			// Initialize the flag to false.
			if ((e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z) || 
				(e.KeyCode == Keys.Shift) || 
				(e.KeyCode == Keys.ShiftKey) ||
				(e.KeyCode == Keys.Back))
			{
				return;
			}
			else
			{
				_nonLetter = true;
			}
		}

		/// <summary>
		/// Shared by CheckIfInteger and CheckIfFloat through _nonNumberEntered.
		/// </summary>
		public void AcceptNumeric(object sender, KeyPressEventArgs e)
		{
			if (_nonNumberEntered==true)
			{
				// Stop the character from being entered into the control.
				e.Handled = true;
			}
		}

		/// <summary>
		/// NumPad3 fails the D0–D9 test but falls inside the keypad range, so the flag stays false
		/// and the digit is accepted.
		/// </summary>
		public void CheckIfInteger(object sender, KeyEventArgs e)
		{
			// Initialize the flag to false.
			_nonNumberEntered = false;

			// Determine whether the keystroke is a number from the top of the keyboard.
			if (e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9)
			{
				
				// Determine whether the keystroke is a number from the keypad.
				if (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9)
				{
				  if (e.KeyCode!= Keys.Back)
				  {
					    // Determine whether the keystroke is a backspace.
						_nonNumberEntered = true;
				  }
				 
				}
			}
		}
			
		public void CheckIfFloat(object sender, KeyEventArgs e)
		{
			// Initialize the flag to false.
			_nonNumberEntered = false;

			// Determine whether the keystroke is a number from the top of the keyboard.
			if (e.KeyCode < Keys.D0 || e.KeyCode > Keys.D9)
			{
				// Determine whether the keystroke is a number from the keypad.
				if (e.KeyCode < Keys.NumPad0 || e.KeyCode > Keys.NumPad9)
				{
					// Besides digits and Backspace, only OemPeriod is let through as the decimal
					// point.
					if (e.KeyCode!= Keys.Back && e.KeyCode!= Keys.OemPeriod)
					{
						// Determine whether the keystroke is a backspace.
						_nonNumberEntered = true;
					}
				}
			}
		}
	}
#endregion

#region ProcessOrders

	public class ProcessOrders
	{
		public ProcessOrders()
		{
		}

		/// <summary>
		/// processOrders may fill the order at once and charge the fee. The order is queued only if
		/// the broker's CheckAddOrder allows it, and the broker's status text is returned.
		/// </summary>
		public string ProcessSingleOrder(Order order)
		{
			BrokerAction broker = processOrders(order, getStockPoint(order.SymbolGet));
			if (broker.CheckAddOrder()) 
			{
				Manager.Orders.Add(order);
			}
			broker.CreateStatusMessage();
			return broker.Status;
		}

		/// <summary>
		/// Returns the point at the stock's CurPos. The symbol must already be loaded.
		/// </summary>
		private StockLib.StockPoint getStockPoint(string symbol)
		{
			ArrayList list = ((StockLib.Stock) Manager.Stocks[symbol]).StockPoints;
			int curPos = ((StockLib.Stock) Manager.Stocks[symbol]).CurPos;
			return (StockLib.StockPoint) list[curPos];
		}

		public void Process()
		{
			// Walks from the end, so removing the current order leaves the indices still to visit
			// unchanged. With 3 orders, i runs 2, 1, 0.
			int indexDone = Manager.Orders.Count-1;
			for(int i = indexDone; i >= 0; i--) 
			{
				Order currOrder = (Order) Manager.Orders[i];
				StockLib.StockPoint stockPoint = getStockPoint(currOrder.SymbolGet);
				removeOutDated(currOrder,stockPoint); 
				// An order removed as outdated is not filled.
				if (Manager.Orders.Contains(currOrder))
					processOrders(currOrder,stockPoint);
			}
		}
	
		/// <summary>
		/// Drops only Day orders whose entry date is later than the current point's date. Other
		/// durations stay queued.
		/// </summary>
		private void removeOutDated(Order order, StockLib.StockPoint stockPoint)
		{
			if ((order.EntryDate > stockPoint.date) &&
				(order.OrderDurationGet == OrderDuration.Day)) 
			{
				Manager.Orders.Remove(order);
			}
		}

		/// <summary>
		/// Maps each of the twelve Buy, Sell, SellShort and BuyToCover by Limit, Market and Stop
		/// pairs to a broker. Any other pair returns null.
		/// </summary>
		private BrokerAction processOrders(Order order, StockLib.StockPoint stockPoint)
		{
			BrokerAction broker = null;
			if (order.OrderActionGet == OrderAction.Buy && OrderType.Limit == order.OrderTypeGet) 
			{
				broker = new BuyLimit(order,stockPoint);
			}
			else if (order.OrderActionGet == OrderAction.Buy && order.OrderTypeGet == OrderType.Market) 
			{
				broker = new BuyMarket(order,stockPoint);
			}
			else if (order.OrderActionGet == OrderAction.Buy && OrderType.Stop == order.OrderTypeGet) 
			{
				broker = new BuyStop(order,stockPoint);
			}
			else if ((OrderAction.Sell == order.OrderActionGet) && 
				OrderType.Limit == order.OrderTypeGet) 
			{
				broker = new SellLimit(order,stockPoint);
			}
			else if ((OrderAction.Sell == order.OrderActionGet) && 
				OrderType.Stop == order.OrderTypeGet) 
			{
				broker = new SellStop(order,stockPoint);
			}
			else if ((OrderAction.Sell == order.OrderActionGet) && 
				order.OrderTypeGet == OrderType.Market) 
			{
				broker = new SellMarket(order,stockPoint);
			}
			else if ((OrderAction.SellShort == order.OrderActionGet) && 
				order.OrderTypeGet == OrderType.Market) 
			{
				broker = new SellShortMarket(order,stockPoint);
			}
			else if ((OrderAction.SellShort == order.OrderActionGet) && 
				OrderType.Stop == order.OrderTypeGet) 
			{
				broker = new SellShortStop(order,stockPoint);
			}
			else if ((OrderAction.SellShort == order.OrderActionGet) 
				&& OrderType.Limit == order.OrderTypeGet) 
			{
				broker = new SellShortLimit(order,stockPoint);
			}
			else if ((OrderAction.BuyToCover == order.OrderActionGet) && 
				order.OrderTypeGet == OrderType.Market) 
			{
				broker = new BuyCoverMarket(order,stockPoint);
			}
			else if ((OrderAction.BuyToCover == order.OrderActionGet) && 
				OrderType.Stop == order.OrderTypeGet) 
			{
				broker = new BuyCoverStop(order,stockPoint);
			}
			else if ((OrderAction.BuyToCover == order.OrderActionGet) && 
				OrderType.Limit == order.OrderTypeGet) 
			{
				broker = new BuyCoverLimit(order,stockPoint);
			}

			// Manager.Fee is charged once for each call whose broker Process returns true.
			if (broker != null && broker.Process() == true) 
			{
				Manager.Balance.Subtract(Manager.Fee);
			}
			return broker;
		}		
	}
#endregion
}
