/*
 * Builds a six-column "Orders" DataTable with one row per order in Manager.Orders, pairing each
 * order with a current quote of its stock. The constructor keeps the Manager.Orders list in
 * OrderArray and then fills the table: createOrdersTable defines the columns, and buildOrdersTable
 * converts each order's enums to text and passes the values to createRow.
 */
using System;
using System.Data;
using System.Collections;

using StockLib;

namespace Chart
{
	public class DisplayOrders
	{
		private DataTable _dataTable = new DataTable( "Orders" );
		private ArrayList _orders = new ArrayList( );

		public ArrayList OrderArray
		{
			get { return _orders; }
			set { _orders = value; }
		}

		public DataTable OrderDataTable
		{
			get { return _dataTable; }
			set { _dataTable = value; }
		}

		public DisplayOrders( )
		{
			_orders = Manager.Orders;

			buildOrdersTable( );
		}

		protected void buildOrdersTable( )
		{
			// Columns must exist before createRow sets cells by name; running this twice on the
			// same table would add duplicate column names, which DataTable rejects.
			createOrdersTable( );

			foreach ( Order order in Manager.Orders )
			{
				// The order's symbol is the key into Manager.Stocks, and the quote used is the
				// point at that stock's CurPos index.
				Stock stock = ( Stock ) Manager.Stocks[order.SymbolGet];

				StockPoint sp = ( StockPoint ) stock.StockPoints[stock.CurPos];

				String type = "";

				String action = "";

				// Type and action are stored as text, so the table shows names rather than enum
				// values.
				switch ( order.OrderTypeGet )
				{
					case OrderType.Limit:
						type = "Limit";
						break;

					case OrderType.Stop:
						type = "Stop";
						break;

					case OrderType.Market:
						type = "Market";
						break;
				}

				switch ( order.OrderActionGet )
				{
					case OrderAction.Buy:
						action = "Buy";
						break;

					case OrderAction.BuyToCover:
						action = "BuyToCover";
						break;

					case OrderAction.Sell:
						action = "Sell";
						break;

					case OrderAction.SellShort:
						action = "SellShort";
						break;
				}

				// The "Last" column gets the open value of the stock's current point.
				createRow( order.SymbolGet, order.Shares, action, type, order.PriceGet, sp.open );
			}
		}

		protected void createOrdersTable( )
		{
			DataColumn colType = new DataColumn( );

			// The types must match what createRow stores: Int32 for share counts, Single for float
			// prices.
			colType.DataType = System.Type.GetType( "System.String" );

			colType.ColumnName = "Symbol";

			_dataTable.Columns.Add( colType );

			colType = new DataColumn( );

			colType.DataType = System.Type.GetType( "System.Int32" );

			colType.ColumnName = "Qty";

			_dataTable.Columns.Add( colType );

			colType = new DataColumn( );

			colType.DataType = System.Type.GetType( "System.String" );

			colType.ColumnName = "Action";

			_dataTable.Columns.Add( colType );

			colType = new DataColumn( );

			colType.DataType = System.Type.GetType( "System.String" );

			colType.ColumnName = "Type";

			_dataTable.Columns.Add( colType );

			colType = new DataColumn( );

			colType.DataType = System.Type.GetType( "System.Single" );

			colType.ColumnName = "Price";

			_dataTable.Columns.Add( colType );

			colType = new DataColumn( );

			colType.DataType = System.Type.GetType( "System.Single" );

			colType.ColumnName = "Last";

			_dataTable.Columns.Add( colType );
		}

		protected void createRow( String symbol, int qty, String action, String type, float price, float last )
		{
			DataRow row = _dataTable.NewRow( );

			row[ "Symbol" ] = symbol;

			row[ "Qty" ] = qty;

			row[ "Type" ] = type;

			row[ "Action" ] = action;

			row[ "Price" ] = price;

			row[ "Last" ] = last;

			_dataTable.Rows.Add( row );
		}
	}
}
