using System;
using System.Collections;

namespace Chart
{
	/// <summary>
	/// The open positions, one long and one short position a symbol. Buy and Sell act on the long
	/// side, SellShort and BuyToCover on the short side.
	/// </summary>
	public class Positions
	{
		private Hashtable _positions = new Hashtable();

		public ICollection GetPositionsValues
		{
			get { return _positions.Values; }
		}

		public static PositionType GetPositionType(OrderAction orderAction)
		{
			if (orderAction == OrderAction.Buy || orderAction == OrderAction.Sell)
				return PositionType.LONG;
			return PositionType.SHORT;
		}

		// Two characters mark the side; Position drops them and keeps the symbol.
		private static string getKey(string symbol, OrderAction orderAction)
		{
			return (GetPositionType(orderAction) == PositionType.LONG ? "L:" : "S:") + symbol;
		}

		public Position GetPosition(string symbol, OrderAction orderAction)
		{
			return (Position)_positions[getKey(symbol, orderAction)];
		}

		public Position GetPosition(DateTime entryDate, string symbol, float entryPrice, OrderAction orderAction)
		{
			Position position = GetPosition(symbol, orderAction);
			if (position == null)
				position = new Position(entryDate, getKey(symbol, orderAction), entryPrice);
			return position;
		}

		public void AddPosition(Position position, Order order)
		{
			_positions[getKey(order.SymbolGet, order.OrderActionGet)] = position;
		}

		public void RemovePosition(Order order)
		{
			_positions.Remove(getKey(order.SymbolGet, order.OrderActionGet));
		}
	}
}
