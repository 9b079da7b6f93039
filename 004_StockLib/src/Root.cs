/*
 * Computes RSI, moving averages and Bollinger bands from the closes in a list of StockPoint. Each
 * public method walks window positions from curPos and calls a private per-position helper. That
 * helper returns -1, or null for bands, when the lookback would start before index 0 or curPos is
 * past the list. Bollinger points feed the average into the deviation helper.
 */
using System;
using System.Collections;
namespace StockLib
{
	public class Root
	{
		public Root()
		{
		}
	public  ArrayList	RSI(ArrayList stockPoints, int period, int window, int curPos)
		{
			ArrayList rsiList = new ArrayList();
			// Stops at the end of the list, unlike RunningAvg and BollingerBandPoints, so the
			// result may hold fewer than window values.
			for(int i = curPos; i < (window + curPos) && i < stockPoints.Count; i++)
			{
				float rsi = this.getRSI(stockPoints, i, period);
				rsiList.Add(rsi);
			}
			return rsiList;
		}
		private float getRSI(ArrayList stockPoints, int pos, int period)
		{
			float up = 0;
			float down = 0;
			float rsi = 0;
			if((pos - period) < 0 || pos >= stockPoints.Count)
				return -1;
			// Covers period price changes ending at pos; the earliest reads index pos - period,
			// which the check above keeps at or above 0.
			int start = pos - period + 1;
			int end = pos;
			for(int i = start; i <= end; i++)
			{
				StockPoint stockPoint = (StockPoint)stockPoints[i];
				StockPoint stockPointPrev = (StockPoint)stockPoints[i-1];
				float change = stockPoint.close - stockPointPrev.close;
				if(change > 0)
					up = up + change;
				else
					down = down - change;
			}
			// With no losses, including a flat run or a zero period, RSI is pinned at 100; up 6
			// and down 2 give RS 3 and RSI 75.
			if(down == 0)
				rsi = 100;
			else
			{
				float RS = up/down;
				rsi = 100 - (100/(1 + RS));
			}
			return rsi;
		}

		public ArrayList RunningAvg(ArrayList stockPoints, int curPos, int period, int window)
		{
			ArrayList avgList = new ArrayList();
			// Positions out of range add -1 instead of ending the loop.
			for(int i = curPos; i < curPos + window; i++)
			{
				float avg = this.getAverage(stockPoints, i, period);
				avgList.Add(avg);
			}
			return avgList;
		}
		private float getAverage(ArrayList stockPoints, int curPos, int period)
		{
			float sum = 0;
			int count = 0;
			// Averages period + 1 closes, from curPos - period through curPos; period 2 at curPos
			// 5 averages indices 3, 4 and 5.
			int start = curPos - period;
			int end = curPos;
			float average = 0;
			if(start < 0 || curPos > (stockPoints.Count - 1))
				return -1;
			for(int i = start; i <= end; i++)
			{
				StockPoint point = (StockPoint)stockPoints[i];
				sum = sum + point.close;
				count++;
			}
			average =  sum/count;
			return average;
		}

		public ArrayList BollingerBandPoints(ArrayList stockPoints, int curPos, int period, int window, float factor)
		{
			ArrayList bollingerBandPoints = new ArrayList();
			// Positions without enough history, or past the list, add null, so the list always has
			// window entries.
			for(int i = curPos; i < curPos + window; i++)
			{
				BollingerBandPoint bollingerBandPoint = this.calcBollingerPoint(stockPoints, i, period, factor);
				bollingerBandPoints.Add(bollingerBandPoint);
			}
			return bollingerBandPoints;
		}
		private BollingerBandPoint calcBollingerPoint(ArrayList stockPoints, int curPos, int period, float factor)
		{
			float avg = this.getAverage(stockPoints, curPos, period);
			float stdDev = this.calcStdDev(stockPoints, avg, curPos, period);
			if(avg == -1 || stdDev == -1)
				return null;
			BollingerBandPoint bollingerBandPoint = new BollingerBandPoint();
			// factor scales the band width: mean 10, deviation 2 and factor 2 give bands 6 and 14.
			bollingerBandPoint.LowerBand = avg - (stdDev * factor);
			bollingerBandPoint.UpperBand= avg + (stdDev * factor);
			bollingerBandPoint.Mean = avg;
			return bollingerBandPoint;
		}


		private float calcStdDev(ArrayList stockPoints, float avg, int curPos, int period)
		{
			int start = curPos - period;
			int end = curPos;
			if(start < 0 || curPos > (stockPoints.Count - 1) || avg == -1)
				return -1;
			float runSum = 0;
			float stdDev = 0;
			int count = 0;
			// Uses the same period + 1 closes as the mean, through curPos, and divides by
			// count - 1; a period of 0 divides by zero.
			for(int i = start; i <= end; i++)
			{
				count++;
				StockPoint stockPoint = (StockPoint)stockPoints[i];
				runSum = runSum + ((float)Math.Pow((avg - stockPoint.close), 2));
			}
			stdDev = (float)Math.Sqrt(runSum/(count-1));
			return stdDev;
		}

	}
}
