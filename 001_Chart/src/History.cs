/*
 * Collects HistoryRecord entries in insertion order. Plain messages use the record's default
 * style, while split and dividend messages get 8-point Arial in red and green.
 */
namespace Chart
{
using System;
using System.Collections;
using System.Drawing;
using Khendys.Controls;

public class History
{
	protected ArrayList _records = new ArrayList();

	/// <summary>
	/// Callers get the live list itself, so adding to it here changes the history.
	/// </summary>
	public ArrayList Records { get {return _records;}}

	public History(){}

	public void Add(DateTime date, string message)
	{
		HistoryRecord record = new HistoryRecord(date, message);
		_records.Add(record);
	}

	public void AddSplitMessage(DateTime date, string message)
	{
		HistoryRecord record = new HistoryRecord(date, message, new Font("Arial",8f), RtfColor.Red);
		_records.Add(record);
	}

	public void AddDividendMessage(DateTime date, string message)
	{
		HistoryRecord record = new HistoryRecord(date, message, new Font("Arial",8f), RtfColor.Green);
		_records.Add(record);
	}
}
}
