/*
 * Simulates broker fills of stock orders against one price bar, with one subclass per order kind:
 * market, limit and stop for buy, buy to cover, sell and sell short. A caller builds an action
 * from an Order and a StockPoint, may ask CheckAddOrder whether the order is acceptable at the
 * bar's close, and then calls Process, which runs the subclass's process override. A fill sets the
 * action price, updates the position through Manager.Positions, removes the order from
 * Manager.Orders and moves Shares times price through Manager.Balance. An exception thrown during
 * process is caught in Process and turned into a failed status. CreateStatusMessage then writes
 * the text for whichever outcome occurred.
 */
using System;

using StockLib ;

namespace Chart
{
	/// <summary>
	/// Summary description for BrokerAction.
	/// </summary>
	public class BrokerAction
	{
		/// <summary>
		/// The order being simulated; the subclasses read its shares, symbol, action, limit or stop
		/// price and entry date.
		/// </summary>
		protected Order _order ;
		/// <summary>
		/// The bar the order is tested against: limit and stop orders read its open, high, low and
		/// date, and market orders fill at its close.
		/// </summary>
		protected StockPoint _stockPoint ;
		/// <summary>
		/// Fill price recorded by the process overrides and printed by CreateStatusMessage; it
		/// stays 0 until an override sets it.
		/// </summary>
		protected float _actionPrice ;
		/// <summary>
		/// Starts empty so CreateStatusMessage can tell whether CreateFailedMessage or a subclass
		/// check has already written a message.
		/// </summary>
		protected string _status = "" ;
		protected bool _isAddOrder = true ;
		/// <summary>
		/// Set only by Process when process throws; once set, CheckAddOrder returns false and the
		/// status reports a failure.
		/// </summary>
		protected bool _isError ;
		/// <summary>
		/// Holds process's return value from the last Process call; true means the order filled.
		/// </summary>
		protected bool _isExecuted ;

		// constructor
		public BrokerAction(
			Order order,
			StockPoint stockPoint
			)
		{
			_order = order ;
			_stockPoint = stockPoint ;
		}

		protected bool IsAddOrder
		{
			get
			{
				return _isAddOrder ;
			}
			set
			{
				_isAddOrder = value ;
			}
		}

		protected bool IsExecuted
		{
			get
			{
				return _isExecuted ;
			}
			set
			{
				_isExecuted =  value ;
			}
		}

		public float ActionPrice
		{
			set
			{ 
				_actionPrice = value ;
			}
			get 
			{
				return _actionPrice ;
			}
		}

		public string Status
		{
			set
			{
				_status = value ;
			}
			get
			{
				return _status;
			}
		}

		/// <summary>
		/// Rejects an order that already filled or failed, then defers to the subclass rule, which
		/// compares the bar's close with the order price. For example, a buy limit at 10 passes
		/// with a close of 10.5 and fails with a close of 9.8, which also leaves a failed status
		/// message.
		/// </summary>
		public bool CheckAddOrder()
		{
			if ( _isExecuted || _isError )
			{
				return false ;
			}

			return checkAddOrder() ;
		}

		/// <summary>
		/// The base rule accepts every order; the market order classes keep it.
		/// </summary>
		protected virtual bool checkAddOrder()
		{
			return true ;
		}

		public void CreateFailedMessage( string message )
		{
			_status = "Order Failed: " + message ;
		}

		/// <summary>
		/// An error takes precedence and keeps any message already set by CreateFailedMessage, and
		/// an unfilled order reports submission. A filled order gets fresh text: a Buy of 100
		/// shares filled at 9.5 yields "Bought 100 shares of ", then the symbol, then " at 9.5".
		/// </summary>
		public void CreateStatusMessage()
		{
			if ( _isError )
			{
				if ( _status.Length == 0 )
				{
					_status = "Order Failed" ;
				}

				return ;
			}

			if ( ! _isExecuted )
			{
				if ( _status.Length == 0 )
				{
					_status = "Order Submitted";
				}

				return ;
			}

			if ( _order.OrderActionGet == OrderAction.Buy )
			{
				_status = "Bought " ;
			}

			if ( _order.OrderActionGet == OrderAction.BuyToCover )
			{
				_status = "Bought to Cover " ;
			}
			if ( _order.OrderActionGet == OrderAction.Sell )
			{
				_status = "Sold " ;
			}
			if ( _order.OrderActionGet == OrderAction.SellShort )
			{
				_status = "Sold Short " ;
			}

			// Appends to the verb chosen above; an action matching none of the four checks keeps
			// whatever _status held before.
			_status += _order.Shares.ToString() + " shares of " + 
				_order.SymbolGet + " at " + _actionPrice ;
		}


		// processing order
		public bool Process()
		{
			// An exception from anywhere in process, including BrokerCheck and Manager calls,
			// lands in the catch below; steps that ran before the throw are not undone.
			try 
			{
				_isExecuted = process() ;
				return _isExecuted ;
			}
			catch( System.Exception e )
			{				
				_isError = true ;
				CreateFailedMessage( e.Message ) ;
			}
			// Reached only after an exception; _isExecuted keeps its previous value.
			return false ;
		}

		/// <summary>
		/// Finds the position for the order's symbol and action. Any exception becomes null, so
		/// callers must cope with a missing position.
		/// </summary>
		public Position GetPosition()
		{
			try 
			{
				return Manager.Positions.GetPosition( _order.SymbolGet, 
					 _order.OrderActionGet ) ;
			}
			catch
			{
				return null ;
			}
		}

		/// <summary>
		/// Looks up a position by entry date, symbol, price and the order's action. Exceptions are
		/// not caught here and go up to Process.
		/// </summary>
		public Position GetPosition( 
			System.DateTime entryDate,
			string symbol,
			float entryPrice )
		{
			return Manager.Positions.GetPosition( 
				entryDate, 
				symbol, 
				entryPrice, 
				 _order.OrderActionGet ) ;
		}

		protected void addPosition( Position position )
		{
			Manager.Positions.AddPosition( position, _order ) ;
		}

		protected virtual bool process()
		{
			return true ;
		}

		/// <summary>
		/// Once a fill leaves zero shares, the position is removed through the order; for example,
		/// a 100-share long position after a 100-share sell.
		/// </summary>
		protected void removeEmptyPositions( Position position )
		{
			if ( position.Shares == 0 )
			{
				Manager.Positions.RemovePosition( _order ) ;
			}
		}
	}

	/*************************************************
	 * BuyLimit 
	 * *******************************************      */
	public class BuyLimit: BrokerAction
	{
		public BuyLimit( Order order, StockPoint stockPoint ) : 
			base( order, stockPoint )
		{
		}

		protected override bool checkAddOrder()
		{
			if ( _stockPoint.close < _order.PriceGet )
			{
				CreateFailedMessage( 
					"current price is below limit price; use a market order instead" ) ;
				return false ;
			}

			return true ;
		}

		/// <summary>
		/// Fills only when the bar's low reaches the limit and the bar is not the order's entry
		/// day. A bar that opens below the limit fills at the open: with a limit of 10, an open of
		/// 9.5 fills at 9.5, while an open of 10.4 with a low of 9.8 fills at 10. The balance check
		/// runs before any position change, and Shares times price is then subtracted from the
		/// balance.
		/// </summary>
		protected override bool process()
		{
			if ( _stockPoint.low <= _order.PriceGet 
				&& _order.EntryDate != _stockPoint.date )
			{
				 float price ;
 
				if ( _stockPoint.open < _order.PriceGet )
				{
					price = _stockPoint.open ;
				}
				else
				{
					price = _order.PriceGet ;
				}

				_actionPrice = price ;

				BrokerCheck.SubtractBalance( _order, price ) ;

				// Gets the position keyed by this bar's date and the fill price, adds the shares
				// at that price, and stores it against the order.
				Position position = GetPosition( _stockPoint.date, _order.SymbolGet,
												  price ) ;
				position.SharesAdd( _order.Shares, price ) ;
				addPosition( position ) ;
				Manager.Orders.Remove( _order ) ;
				removeEmptyPositions( position ) ;
				Manager.Balance.Subtract( _order.Shares *price ) ;
				return true ;
			}
			return false ;
		}
	}

	/*************************************************
	 * BuyMarket 
	 * *******************************************      */
	public class BuyMarket : BrokerAction
	{
		//constructor
		public BuyMarket(
			Order order, 
			StockPoint stockPoint ) : 
			base( order, stockPoint )
		{
		}

		// process the order
		protected override bool process()
		{
			// Fills unconditionally at the bar's close; for example, 100 shares at a close of 25
			// subtracts 2500 from the balance.
			BrokerCheck.SubtractBalance( _order, _stockPoint.close ) ; 

			Position position = GetPosition( _stockPoint.date, 
				 _order.SymbolGet, _stockPoint.close ) ;
			position.SharesAdd(  _order.Shares, _stockPoint.close ) ;
			_actionPrice = _stockPoint.close ;
			addPosition( position );
			Manager.Orders.Remove( _order ) ;

			removeEmptyPositions( position) ;
			Manager.Balance.Subtract( _order.Shares *_stockPoint.close ) ;
			return true ;
		}
	}

	/*************************************************
	 * BuyStop
	 * *******************************************     */
	public class BuyStop :BrokerAction
	{
		/// <summary>
		/// Rejects a buy stop whose stop price is already below the current close.
		/// </summary>
		protected override bool checkAddOrder()
		{
			if ( _stockPoint.close > _order.PriceGet )
			{
				CreateFailedMessage( 
					"current price is above stop price; use a market order instead" ) ;
				return false ;
			}

			return true ;
		}

		public BuyStop( Order order, StockPoint stockPoint ) : 
			base( order, stockPoint )
		{
		}

		/// <summary>
		/// Fills once the high reaches the stop, but not on the entry day. A gap above the stop
		/// fills at the open: with a stop of 20, an open of 21 fills at 21, while an open of 19
		/// with a high of 20.5 fills at 20.
		/// </summary>
		protected override bool process()
		{
			if ( _stockPoint.high >= _order.PriceGet 
				&& _order.EntryDate != _stockPoint.date )
			{
				float price ; 
				if ( _stockPoint.open > _order.PriceGet )
				{
					price = _stockPoint.open ;
				}
				else
				{
					price = _order.PriceGet ;
				}

				_actionPrice = price ;

                BrokerCheck.SubtractBalance( _order, price ) ; 

				Position position = GetPosition( _stockPoint.date, 
					 _order.SymbolGet, price ) ;
				position.SharesAdd( _order.Shares, price ) ;
				addPosition( position ) ;
				Manager.Orders.Remove( _order ) ;
				removeEmptyPositions( position ) ;
				Manager.Balance.Subtract( _order.Shares *price ) ;
				return true ;
			}
			return false ;
		}
 
	}

	/*************************************************
	 * BuyCoverLimit 
	 * *******************************************      */
	public class BuyCoverLimit : BrokerAction
	{
		public BuyCoverLimit( Order order, StockPoint stockPoint ) : 
			base( order, stockPoint )
		{
		}

		protected override bool checkAddOrder()
		{
			if ( _stockPoint.close < _order.PriceGet )
			{
				CreateFailedMessage( 
					"current price is below limit price; use a market order instead" ) ;
				return false ;
			}

			return true ;
		}

		protected override bool process()
		{
			float price ;
			// The position lookup and the BuyToCover check run on every call, before the trigger
			// test, so an exception from the check fails the action even on a bar that would not
			// fill.
			Position position = GetPosition() ;
            BrokerCheck.BuyToCover( _order, position ) ;
            
            if ( _stockPoint.low <= _order.PriceGet 
				&& _order.EntryDate != _stockPoint.date )
			{

				if ( _stockPoint.open < _order.PriceGet )
				{
					price = _stockPoint.open ;
				}
				else
				{
					price = _order.PriceGet ;
				}

				_actionPrice = price ;

                BrokerCheck.SubtractBalance( _order, price ); 
		
				// SharesAddBuyToCover applies the bought shares against the short; if the lookup
				// returned null, this line throws and Process reports a failure.
				position.SharesAddBuyToCover( _order.Shares, price ) ;
				addPosition( position ) ;
				Manager.Orders.Remove( _order ) ;
				removeEmptyPositions( position ) ;
				Manager.Balance.Subtract( _order.Shares *price ) ;
				return true ;
			}

			return false ;
		}
	}

	/*************************************************
	 * BuyCoverMarket 
	 * *******************************************      */
	public class BuyCoverMarket : BrokerAction
	{
		// constructor
		public BuyCoverMarket(
			Order order, 
			StockPoint stockPoint ) : 
			base( order, stockPoint )
		{
		}
 
		// process the order
		protected override bool process()
		{
			// Unlike the other cover orders, this one looks up the position by this bar's date,
			// symbol and close instead of by symbol and action.
			Position position = GetPosition( 
				_stockPoint.date, 
				_order.SymbolGet, _stockPoint.close ) ;

            BrokerCheck.BuyToCover( _order, position ) ;
        
            BrokerCheck.SubtractBalance( _order, _stockPoint.close ) ; 

            _actionPrice = _stockPoint.close ;
			position.SharesAddBuyToCover( _order.Shares, _stockPoint.close );
			addPosition( position );
			Manager.Orders.Remove( _order ) ;

			// Performs the same zero-share removal as removeEmptyPositions.
			if ( position.Shares == 0 )
			{
				Manager.Positions.RemovePosition( _order ) ;
			}
			Manager.Balance.Subtract( _order.Shares *_stockPoint.close) ;
 
			return true ;
		}
	}

	/*************************************************
	 * BuyCoverStop
	 * *******************************************     */
	public class BuyCoverStop :BrokerAction
	{
		protected override bool checkAddOrder()
		{
			if ( _stockPoint.close > _order.PriceGet )
			{
				CreateFailedMessage( 
					"current price is above stop price; use a market order instead" ) ;
				return false ;
			}

			return true ;
		}

		public BuyCoverStop( Order order, StockPoint stockPoint ) : 
			base( order, stockPoint )
		{
		}

		protected override bool process()
		{


			Position position = GetPosition() ;
            BrokerCheck.BuyToCover( _order, position ) ;


            // Triggers only when the high strictly exceeds the stop, and not on the entry day. The
            // fill is the higher of open and stop: with a stop of 20, an open of 20.8 fills at
            // 20.8.
            if ( _stockPoint.high > _order.PriceGet 
				&& _order.EntryDate != _stockPoint.date )
			{
				float price ; 
				if ( _stockPoint.open > _order.PriceGet )
				{
					price = _stockPoint.open ;
				}
				else
				{
					price = _order.PriceGet ;
				}

				_actionPrice = price ;
 
                BrokerCheck.SubtractBalance( _order, price ); 
		
                // A missing position ends with false after the balance check has run, and the
                // order stays in Manager.Orders.
                if ( position == null )
				{
					return false ;
				}
				position.ExitPrice = price ;
				position.ExitDate = _stockPoint.date ;
				position.SharesAddBuyToCover( _order.Shares, price ) ;
				Manager.Orders.Remove( _order ) ;
				removeEmptyPositions( position ) ;
				Manager.Balance.Subtract( _order.Shares *price ) ;
				return true ;
			}

			return false ;
		}
	}

	/*************************************************
	 * SellLimit 
	 * *******************************************      */
	public class SellLimit : BrokerAction
	{
		/// <summary>
		/// Rejects when the close is above the limit. For example, a limit of 30 passes with a
		/// close of 29 and fails with a close of 31.
		/// </summary>
		protected override bool checkAddOrder()
		{
			if ( _stockPoint.close > _order.PriceGet )
			{
				CreateFailedMessage(
					"current price is above limit price; use a market order instead" ) ;
				return false ;
			}

			return true ;
		}

		public SellLimit( Order order, StockPoint stockPoint ) : 
			base( order, stockPoint )
		{
		}

		protected override bool process()
		{
			Position position = GetPosition() ;
			BrokerCheck.SellLong( _order, position ) ;

			// Fills when the high reaches the limit, but not on the entry day. An open above the
			// limit fills at the open: with a limit of 30, an open of 31 fills at 31, while an
			// open of 29 with a high of 30.2 fills at 30. The proceeds, Shares times price, are
			// added to the balance.
			if ( _stockPoint.high >= _order.PriceGet
				&& _order.EntryDate != _stockPoint.date  )
			{
				float price ;
 
				if ( _stockPoint.open > _order.PriceGet )
				{
					price = _stockPoint.open ;
				}
				else
				{
					price = _order.PriceGet ;
				}

				_actionPrice = price ;

				// A null position ends with false and leaves the order and the balance untouched,
				// although _actionPrice is already set.
				if ( position == null )
				{
					return false ;
				}
				position.ExitPrice = price ;
				position.ExitDate = _stockPoint.date ;
				position.SharesSubtract( _order.Shares, price ) ;
				removeEmptyPositions( position ) ;
				Manager.Orders.Remove( _order ) ;
				Manager.Balance.Add( _order.Shares *price ) ;
				return true ;
			}

			return false;
		}
	}

	/*************************************************
	 * SellMarket 
	 * *******************************************      */
	public class SellMarket : BrokerAction
	{
		public SellMarket( Order order, StockPoint stockPoint ) : 
			base( order, stockPoint )
		{
		}

		protected override bool process()
		{
			// Sells at the bar's close unconditionally. If SellLong lets a null position through,
			// the ExitPrice assignment throws and Process marks the action failed.
			float price = _stockPoint.close ;

			Position position = GetPosition() ;
			BrokerCheck.SellLong( _order, position ) ;
 
			position.ExitPrice = _stockPoint.close ;
			_actionPrice = _stockPoint.close ;
			position.ExitDate = _stockPoint.date ;
			position.SharesSubtract( _order.Shares, _stockPoint.close ) ;
			removeEmptyPositions( position ) ;
			Manager.Orders.Remove( _order ) ;
			Manager.Balance.Add( _order.Shares * price ) ;
 
			return true ;
		}
	}
 
	/*************************************************
	 * SellStop 
	 * *******************************************      */
	public class SellStop : BrokerAction
	{
		/// <summary>
		/// Rejects when the close is already below the stop price.
		/// </summary>
		protected override bool checkAddOrder()
		{
			if ( _stockPoint.close < _order.PriceGet )
			{
				CreateFailedMessage( 
					"current price is below stop price; use a market order instead" ) ;
				return false ;
			}

			return true ;
		}

		public SellStop( Order order, StockPoint stockPoint ) : 
			base( order, stockPoint )
		{
		}

		// process oredr
		protected override bool process()
		{
			Position position = GetPosition() ;
			BrokerCheck.SellLong( _order, position ) ;

			// Triggers when the low strictly drops below the stop, and not on the entry day. An
			// open below the stop fills at the open: with a stop of 15, an open of 14 fills at 14,
			// while an open of 16 with a low of 14.5 fills at 15.
			if ( _stockPoint.low < _order.PriceGet
				&& _order.EntryDate != _stockPoint.date  )
			{
				float price ;
 
				if ( _stockPoint.open < _order.PriceGet )
				{
					price = _stockPoint.open ;
				}
				else
				{
					price = _order.PriceGet ;
				}

				_actionPrice = price ;

				if ( position == null )
				{
					return false ;
				}
				position.ExitPrice = price ;
				position.ExitDate = _stockPoint.date ;
				position.SharesSubtract( _order.Shares, price ) ;
				removeEmptyPositions( position ) ;
				Manager.Orders.Remove( _order ) ;
				Manager.Balance.Add( _order.Shares *price ) ;
				return true ;
			}

			return false;
		}
	}

	/*************************************************
	 * SellShortMarket
	 * *******************************************      */
	public class SellShortMarket : BrokerAction
	{
		public SellShortMarket( Order order, StockPoint stockPoint ) : 
			base( order, stockPoint )
		{
		}

		/// <summary>
		/// Opens or adds to a short at the close, and the proceeds are added to the balance; for
		/// example, 50 shares at 40 adds 2000. No BrokerCheck call is made here.
		/// </summary>
		protected override bool process()
		{
			Position position = GetPosition( 
				  _stockPoint.date,  
				  _order.SymbolGet, _stockPoint.close ) ;
			position.SharesSubtractSellShort( _order.Shares, _stockPoint.close ) ;
			_actionPrice = _stockPoint.close ;
			addPosition( position );
			Manager.Orders.Remove( _order ) ;
			removeEmptyPositions( position ) ;
			Manager.Balance.Add( _order.Shares *_stockPoint.close) ;

			return true ;
		}
	}

	/*************************************************
	 * SellShortLimit 
	 * *******************************************      */
	public class SellShortLimit : BrokerAction
	{
		protected override bool checkAddOrder()
		{
			if ( _stockPoint.close > _order.PriceGet )
			{
				CreateFailedMessage( 
					"current price is above limit price; use a market order instead" ) ;
				return false ;
			}

			return true ;
		}

		public SellShortLimit( Order order, StockPoint stockPoint ) : 
			base( order, stockPoint )
		{
		}

		protected override bool process()
		{
			if ( _stockPoint.high > _order.PriceGet
				&& _order.EntryDate != _stockPoint.date )
			{
				// The fill is the higher of open and limit: with a limit of 40, an open of 41
				// fills at 41, while an open of 39 with a high of 40.5 fills at 40. The high must
				// strictly exceed the limit.
				float price = _stockPoint.open > _order.PriceGet ? _stockPoint.open : _order.PriceGet ;
				_actionPrice = price ;

				Position position = GetPosition( 
					  _stockPoint.date, 
					  _order.SymbolGet, price  ) ;
				position.SharesSubtractSellShort( _order.Shares, price ) ;
				addPosition( position );
				Manager.Orders.Remove( _order ) ;
				removeEmptyPositions( position ) ;
				Manager.Balance.Add( _order.Shares *price) ;

				return true ;
			}

			return false ;
		}
	}


	/*************************************************
	 * SellShortStop
	 * *******************************************     */
	public class SellShortStop :BrokerAction
	{		
		/// <summary>
		/// Rejects when the close is already below the stop price.
		/// </summary>
		protected override bool checkAddOrder()
		{
			if ( _stockPoint.close < _order.PriceGet )
			{
				CreateFailedMessage( 
					"current price is below stop price; use a market order instead" ) ;
				return false ;
			}

			return true ;
		}
		
		public SellShortStop( Order order, StockPoint stockPoint ) : 
			base( order, stockPoint )
		{
		}

		protected override bool process()
		{
			if ( _stockPoint.low < _order.PriceGet 
				&& _order.EntryDate != _stockPoint.date )
			{
				// The fill is the lower of open and stop: with a stop of 35, an open of 34 fills
				// at 34, while an open of 36 with a low of 34.5 fills at 35. The low must strictly
				// fall below the stop.
				float price = _stockPoint.open < _order.PriceGet ? _stockPoint.open : _order.PriceGet ;
				_actionPrice = price ;
				Position position = GetPosition( 
					  _stockPoint.date, 
					  _order.SymbolGet, price  ) ;
				position.SharesSubtractSellShort( _order.Shares, price ) ;
				addPosition( position );
				Manager.Orders.Remove( _order ) ;
				removeEmptyPositions( position ) ;
				Manager.Balance.Add( _order.Shares *price ) ;
				return true ;
			}
			return false ;
		}
	}
}
