/*
 * On each simulated day, goes through every held position and compares the stock's current point
 * with the previous one. It credits dividends to Manager.Balance, scales share counts by any
 * detected split, and logs both kinds of event in Manager.History. AdjustPositions is the entry
 * point and relies on each Stock's CurPos already pointing at the day being processed.
 */
using System;
using StockLib;

namespace Chart
{
	/// <summary>
	/// Summary description for SplitsAdjust.
	/// </summary>
	public class SplitsAdjust
	{
		public SplitsAdjust()
		{
		}

		public static void AdjustPositions(DateTime curDate)
		{
			foreach (Position position in Manager.Positions.GetPositionsValues)
			{
				adjust(position, curDate);
			}
		}

		protected static void adjust(Position position, DateTime curDate)
		{
			string symbol = position.Symbol;
			// The cast assumes Manager.Stocks holds every position's symbol. CurPos must be at
			// least 1 so that prevPos is a valid index.
			Stock stock = (Stock)Manager.Stocks[symbol];

			int curPos = stock.CurPos;
			int prevPos = stock.CurPos-1;
			StockPoint curStockPoint = (StockPoint)stock.StockPoints[curPos];

			//we only want to process stocks on the current day in the loop
			if (curStockPoint.date.Date != curDate.Date)
				return;

			StockPoint prevStockPoint = (StockPoint)stock.StockPoints[prevPos];

			//for new stocks
            if (prevStockPoint.adjClose < 1)
                return;


			float split = getSplit(curStockPoint, prevStockPoint);
			float dividend = getDividend(symbol, curStockPoint);

			// Credits the dividend per share times shares held: for example, 0.25 on 200 shares
			// adds 50 to the balance. Amounts of 0.01 or less are ignored.
			if (dividend > 0.01)
			{
				Manager.Balance.Add(dividend*position.Shares);

				string msg = "DIVIDEND-Symbol [SYMBOL] had a dividend of [DIVIDEND] per Share";
				msg = msg.Replace("[SYMBOL]", position.Symbol);
				msg = msg.Replace("[DIVIDEND]", dividend.ToString("##.00"));
				Manager.History.AddDividendMessage(curStockPoint.date, msg);
			}

			// The 1.1 threshold ignores float noise around a ratio of 1. A factor of 2 turns 150
			// shares into 300, and a factor of 1.5 turns 101 shares into 151.5, which is floored
			// to 151.
			if (split > 1.1)
			{
				float newShares = split*position.Shares;
				
				position.Shares = (int)System.Math.Floor(newShares);
				position.IsSplit = true;

				string msg = "STOCK SPLIT-Symbol [SYMBOL] had a split with a factor of [FACTOR]";
				msg = msg.Replace("[SYMBOL]", position.Symbol);
				msg = msg.Replace("[FACTOR]", split.ToString("#.0"));
				Manager.History.AddSplitMessage(curStockPoint.date, msg);
			}
		}

		protected static float getFactor(StockPoint curStockPoint , StockPoint prevStockPoint)
		{
			//correct dividend effects on the price close
			float curClose	= curStockPoint.close;
			float curAdj	= curStockPoint.adjClose;
			float prevClose = prevStockPoint.close;
			float prevAdj	= prevStockPoint.adjClose;

			if (prevAdj == -1)
				return 1.0f;

			// Divides close by adjusted close on each day, then the previous result by the current
			// one. An adjusted close of -1 returns a neutral 1.
			float prevFactor = prevClose/prevAdj;
			float curFactor = curClose/curAdj;

			float factor = prevFactor/curFactor;
			
			return factor;
		}

		protected static float getSplit(StockPoint curStockPoint , StockPoint prevStockPoint)
		{
			float curClose	= curStockPoint.close;
			float curAdj	= curStockPoint.adjClose;
			float prevClose = prevStockPoint.close;
			float prevAdj	= prevStockPoint.adjClose;

			// Adjusted close carries splits back into history while raw close does not, so
			// dividing the close ratio by the adjusted ratio leaves the split factor. For example,
			// prev close 100 and adj 50, cur close 50 and adj 50, give closeRatio 2, adjRatio 1
			// and split 2.
			float adjRatio  = prevAdj/curAdj;
			float closeRatio = prevClose/curClose;

			float split = closeRatio/adjRatio;
			return split;
		}

		protected static float getDividend(string symbol, StockPoint curStockPoint)
		{

			// Looks up the dividend recorded for this point's date; when there is no record the
			// dividend is 0.
			DivPoint divPoint = Manager.GetStock(symbol).GetDivPoint(curStockPoint.date);
			
			if (divPoint == null)
				return 0;

			return divPoint.Dividend;
		}

		protected static float getDividend(StockPoint curStockPoint, StockPoint prevStockPoint)
		{
			return 0;
		}
	}
}
