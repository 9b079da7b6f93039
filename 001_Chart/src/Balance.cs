/*
 * Keeps the account's cash as a float and adds the current market value of every position in
 * Manager.Positions to report net worth, with both figures formatted as local currency. The
 * current date is read from one loaded stock at its current position.
 */
using System;

namespace Chart
{

public class Balance
{
	private float _balance;
	public float BalanceGet {get{return _balance;}}

	public Balance(float initBalance)
	{
		_balance = initBalance;
	}

	public void Subtract(float amount)
	{
		// Spending exactly the whole balance is allowed and leaves 0. Any larger amount throws and
		// leaves the balance unchanged.
		if(_balance < amount)
		{
			throw new Exception("Insufficient Funds To Buy Shares");
		}
		_balance -= amount;
	}

	public void Add(float amount)
	{
		_balance += amount;
	}

	public float GetNetWorth()
	{
		float posValues = 0;
		foreach(Position position in Manager.Positions.GetPositionsValues)
		{
			posValues += position.Worth();
		}
		float netValue = BalanceGet + posValues;
		return netValue;
	}

	public string GetNetWorthFormat()
	{
		return this.GetNetWorth().ToString("C");
	}

	public string GetBalanceFormat()
	{
		return this.BalanceGet.ToString("C");
	}

	public string GetCurrentDate()
	{
		if(Manager.Stocks.Count == 0)
		{
			return "";
		}
		// The date comes from whichever stock the Values enumerator yields first.
		System.Collections.IEnumerator posEnum = Manager.Stocks.Values.GetEnumerator();
		posEnum.MoveNext();
		StockLib.Stock stock = (StockLib.Stock)posEnum.Current;
		StockLib.StockPoint stockPoint = (StockLib.StockPoint)stock.StockPoints[stock.CurPos];
		return stockPoint.date.ToShortDateString();
	}

}
}
