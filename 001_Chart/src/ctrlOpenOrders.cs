/*
 * Lists open orders in a read-only grid and cancels the selected one from a button or a
 * right-click menu. LoadGrid attaches the menu, binds a new DataView over a freshly built order
 * table, and selects the first row when orders exist. Cancelling maps the grid's current row back
 * to its table row, removes the order at that index from Manager.Orders, and calls LoadGrid again
 * to show the shorter list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data ;

using ChartLib ;
using StockLib ;

namespace Chart
{
	public class ctrlOpenOrders : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.Button btnCancel;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ctrlOpenOrders() 
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing ) 
		{
			if( disposing )
			{
				if(components != null)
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
		private void InitializeComponent()
		{
			this.dataGrid1 = new System.Windows.Forms.DataGrid();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGrid1
			// 
			this.dataGrid1.DataMember = "";
			this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid1.Location = new System.Drawing.Point(16, 40);
			this.dataGrid1.Name = "dataGrid1";
			this.dataGrid1.ReadOnly = true;
			this.dataGrid1.Size = new System.Drawing.Size(456, 216);
			this.dataGrid1.TabIndex = 1;
			this.dataGrid1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.GridOnMouseUp);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(376, 272);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(96, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel Order";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// ctrlOpenOrders
			// 
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.dataGrid1);
			this.Name = "ctrlOpenOrders";
			this.Size = new System.Drawing.Size(512, 296);
			this.Load += new System.EventHandler(this.ctrlOpenOrders_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void ctrlOpenOrders_Load(object sender, System.EventArgs e)
		{
		}

		public void LoadGrid()
		{
			dataGrid1.ContextMenu = createContectMenu() ;

			displayGrid() ;

			selectFirstRow() ;
		}

		private void selectFirstRow()
		{
			// Nothing is selected when there are no orders (Mono leaves CurrentRowIndex at 0 then).
			if ( dataGrid1.CurrentRowIndex > -1 && Manager.Orders.Count > 0 )
			{
				dataGrid1.Select( 0 ) ;
			}
		}

		private void displayGrid()
		{
			dataGrid1.DataSource = null ;

			DisplayOrders orderTable = new DisplayOrders() ;

			DataView dataView = new DataView( orderTable.OrderDataTable ) ;

			dataGrid1.DataSource = dataView ;
		}

		private ContextMenu createContectMenu()
		{
			ContextMenu contextMenu = new ContextMenu()
				;

			MenuItem cancelOrder = new MenuItem();
			contextMenu.MenuItems.AddRange(new MenuItem[] { cancelOrder });
			cancelOrder.Index = 0;
			cancelOrder.Text = "Cancel Order";
			cancelOrder.Click += new System.EventHandler(cancelOrder_Click);

			return contextMenu ;
		}

		private void cancelOrder_Click(object sender, EventArgs e)
		{
			cancelOrder() ;
		}

		private void cancelOrder()
		{
			// The grid may be sorted, so the row's place in the table, which is built in
			// Manager.Orders order, gives the order's index.
			int currentRowIndex = dataGrid1.CurrentRowIndex ;

			// With no current row, or with no orders, there is nothing to remove.
			if ( currentRowIndex == -1 || Manager.Orders.Count == 0 )
			{
				return ;
			}
			DataView dataView = (DataView)dataGrid1.DataSource ;
			// Mono's grid keeps the row selected after rebinding; a removed row must not stay so.
			dataGrid1.UnSelect( currentRowIndex ) ;
			// For example, if the view is sorted so that grid row 0 holds table row 2, the order
			// at index 2 is removed.
			Manager.Orders.RemoveAt( dataView.Table.Rows.IndexOf( dataView[currentRowIndex].Row ) ) ;

			LoadGrid() ;
		}

		private void modifyOrder()
		{
		}

		/// <summary>
		/// A mouse-up on a cell moves the current cell there and selects the whole row, so both
		/// cancel commands act on the row last clicked.
		/// </summary>
		private void GridOnMouseUp(object sender, MouseEventArgs e)  
		{
			Point point = new Point(e.X, e.Y);

			DataGrid.HitTestInfo hitTestInfo;
			hitTestInfo = dataGrid1.HitTest(point);
			if (hitTestInfo.Type == DataGrid.HitTestType.Cell) 
			{
				dataGrid1.CurrentCell = new DataGridCell( hitTestInfo.Row, hitTestInfo.Column);
				dataGrid1.Select(hitTestInfo.Row);      
			}     

		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			cancelOrder() ;
		}
	}
}
