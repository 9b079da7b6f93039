using System;

namespace Chart
{
	/// <summary>
	/// Checks an order before BrokerAction changes anything; each check throws with the reason.
	/// </summary>
	public class BrokerCheck
	{
		public static void SubtractBalance(Order order, float price)
		{
			if (Manager.Balance.BalanceGet < order.Shares * price + Manager.Fee)
				throw new Exception("Insufficient Funds To Buy Shares");
		}

		public static void SellLong(Order order, Position position)
		{
			if (position == null || position.Shares < order.Shares)
				throw new Exception("Not Enough Shares To Sell");
		}

		public static void BuyToCover(Order order, Position position)
		{
			if (position == null || -position.Shares < order.Shares)
				throw new Exception("Not Enough Shares Sold Short To Cover");
		}
	}
}
