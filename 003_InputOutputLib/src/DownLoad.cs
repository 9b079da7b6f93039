using System;
using System.Collections;
using System.IO;
using StockLib;

namespace InputOutputLib
{
	public class DownLoad
	{
		public DownLoad()
		{}
	}

	public class StockData
	{
		private ArrayList _stockSymbols;
		private DateTime _startDate;
		private string _dateTypeString;
		private Hashtable _stockData=new Hashtable();  //keys are stock symbols, values a list of stock points
		
		public StockData(DateTime startDate, ArrayList stockSymbols, string dateTypeString)
		{
			_stockSymbols=stockSymbols;
			_startDate=startDate;
			_dateTypeString=dateTypeString;
		}

		public Hashtable LoadFromFiles(string directory)
		{
            
			// Each load replaces earlier results; Add throws if a symbol appears twice in the
			// list.
			_stockData.Clear();
			foreach(string symbol in _stockSymbols)
			{
				ArrayList stockPoints=readFromFiles(symbol, directory);
				Stock s=new Stock(symbol, stockPoints);
				_stockData.Add(symbol, s);	
			}
			return _stockData;
		}

		public Hashtable LoadFromYahoo()
		{
			_stockData.Clear();
			foreach(string symbol in _stockSymbols)
			{
				ArrayList stockPoints=readFromYahoo(symbol);		
            Hashtable dividendPoints = readDivYahoo(symbol);      //the data from Yahoo is much better 

				Stock s=new Stock(symbol, stockPoints, dividendPoints);
				_stockData.Add(symbol, s);
			}
			return _stockData;
		}


      public Stock LoadSingleStockFromYahoo(string symbol)
      {
         ArrayList stockPoints = readFromYahoo(symbol);

         // A failed load throws in readFromYahoo; an empty list means the service had no rows.
         if (stockPoints.Count == 0) // no Data, throw exception
         {
             throw new Exception("No Data returned from Yahoo");
         }

         // Points are oldest first, so the first point must be on or before the start date.
         if (((StockPoint)stockPoints[0]).date > _startDate)   
         {
             throw new Exception("Data for stock does not go back far enough");
         }
         
         Hashtable dividendPoints = readDivYahoo(symbol);      //the data from Yahoo is much better 

         Stock s = new Stock(symbol, stockPoints, dividendPoints);

         return s;
      }


		/// <summary>
		/// Loads stock points from Yahoo for a single symbol.  
		/// </summary> 
		private ArrayList readFromYahoo(string symbol)
		{
			ArrayList stockPoints=new ArrayList();
			ReaderFromNet rfn=new ReaderFromNet();

         // The request starts 200 days before the start date, giving earlier history to work from.
         // A failed load throws, so no stock is made from empty or partial data.
         if (rfn.LoadFromYahoo(stockPoints, symbol, _startDate.AddDays(-200).ToString("MM/dd/yy"), DateTime.Now.ToString("MM/dd/yy"), _dateTypeString) != "OK")
            throw new Exception("No Data returned from Yahoo");

			return stockPoints;
		}

		private Hashtable readDivYahoo(string symbol)
		{
			Hashtable dividendPoints=new Hashtable();

			ReaderFromNet rfn=new ReaderFromNet();

         if (rfn.LoadDividendFromYahoo(dividendPoints, symbol, _startDate.AddDays(-200).ToString("MM/dd/yy"), DateTime.Now.ToString("MM/dd/yy"), _dateTypeString) != "OK")
            throw new Exception("No Data returned from Yahoo");

         return dividendPoints;
		}


		private ArrayList readFromFiles(string symbol, string directory)
		{
			ArrayList stockPoints=new ArrayList();
			Reader reader=new Reader();
			reader.Directory=directory;

			reader.ReadInput(symbol,new StockPointYahoo(),stockPoints);

			return stockPoints;
		}

		public void WriteFiles ()
		{
			foreach(string symbol in _stockData.Keys)
			{
				// The values in _stockData are Stock objects; their points are written.
				ArrayList stockPoints=((Stock)_stockData[symbol]).StockPoints;
				Writer writer=new Writer(System.IO.Directory.GetCurrentDirectory());
				writer.WriteFile(stockPoints, symbol);
			}
		}
	}
}
