/*
 * Moves stock price and dividend rows between comma-separated text, local files and the Yahoo
 * chart table service. Reader turns each line of a file into a StockPoint through a prototype's
 * CreateNew and setValues, and ReaderYahoo then reverses that list. ReaderFromNet downloads a
 * whole response, walks its lines in reverse and fills a caller's list or table, reporting "OK" or
 * an error string rather than throwing. StockPointYahoo parses one comma-separated line into a
 * point, and Writer writes a list of points back out as a .csv file with a header.
 */
using System;
using System.IO;
using System.Collections;
using System.Net;
using StockLib;

namespace InputOutputLib
{
	public class Writer
	{
		/// <summary>
		/// _fileStream is open only while WriteFile runs; writeHeader and writeLine write to it, so
		/// overrides may call them only from inside WriteFile.
		/// </summary>
		protected StreamWriter _fileStream;
		protected string _directory;
		public Writer(string directory)
		{
			_directory=directory;
		}

		public virtual void WriteFile(ArrayList stockPoints, string symbol)
		{
			// The path joins directory and symbol with a backslash, so the directory is given
			// without a trailing separator; File.CreateText overwrites any existing file of that
			// name.
			string fileName=_directory+"\\"+symbol+".csv";

			_fileStream=File.CreateText(fileName); 

			writeHeader();

			foreach(StockPoint sp in stockPoints)
			{
				writeLine(sp);
			}
			_fileStream.Close();
		}

		protected virtual void writeHeader()
		{
			_fileStream.WriteLine("date, open, high, low, close, volume");
		}

		protected virtual void writeLine(StockPoint stockPoint)
		{
			string str=stockPoint.date.ToShortDateString()+",";
			// The custom format "##.##" rounds to at most two decimals and drops leading and
			// trailing zeros, so 0.75 is written as ".75" and 0 as an empty field; "####" likewise
			// writes a zero volume as an empty field.
			str=str+stockPoint.open.ToString("##.##")+",";
			str=str+stockPoint.high.ToString("##.##")+",";
			str=str+stockPoint.low.ToString("##.##")+",";
			str=str+stockPoint.close.ToString("##.##")+",";
			str=str+((stockPoint.volume).ToString("####"));
			
			_fileStream.WriteLine(str);
		}
	}


	public class YahooWriter:Writer
	{
		public YahooWriter(string directory):base(directory){}
	}

 
	/// <summary>
	/// Reader for input files from vantage point
	/// </summary>
	public class Reader
	{		
		private string _directory;
		public string Directory
		{
			set{_directory=value;}
		}

		public virtual void ReadInput(string symbol, StockPoint stockPoint, ArrayList stockPoints)
		{	
			StreamReader input_stream=null;
			// Any read or parse error ends the loop silently and leaves the points read so far in
			// the list; finally still closes the file.
			try
			{
				// Unlike Writer, no separator is added here, so Directory must already end with
				// one.
				input_stream=File.OpenText(_directory+symbol+".txt");

				String input;
				while((input = input_stream.ReadLine()) !=null) 
				{
					StockPoint sp=stockPoint.CreateNew();  // don't know type of stockPoint at run time 
					sp.setValues(input);

					// Pos is set to the index the point would get; points whose open is 0 are
					// skipped and don't use up an index.
					sp.Pos=stockPoints.Count;
					if(sp.open != 0.0f)
					{
						stockPoints.Add(sp);
					}
				}	
			}
			catch(Exception){ }
			finally
			{
				if(input_stream!=null)
					input_stream.Close();
			}
		}
	}

	/// <summary>
	/// Class to read from input files from Yahoo
	/// </summary>
	public class ReaderYahoo:Reader
	{
		///Should be able an exception is thrown if failure, so continuing on with empty file.
		public override void ReadInput(string symbol, StockPoint stockPoint, ArrayList stockPoints)
		{		
			// The base reader already swallows its own errors, so this catch only guards the
			// reversal; if nothing loaded, the list stays empty.
			try
			{
				base.ReadInput(symbol,stockPoint, stockPoints);
				
				// The base reader keeps file order; reversing flips it, and each Pos is set again
				// to its new index.
				stockPoints.Reverse();   //to correspond with the file from Vantage point
				for(int i = 0; i < stockPoints.Count; i++)
					((StockPoint)stockPoints[i]).Pos = i;
			}
			catch(Exception){ }
		}
	}
	
	///Class to load input files from Scottrade
	public class ReaderScottrade:Reader
	{
	}

	/// <summary>
	/// Reads from net from Yahoo
	/// </summary>
	public class ReaderFromNet
	{

		public string LoadFromYahoo(ArrayList stockPoints, string strSymbol, string strStartDate, string strEndDate, string strQuoteFreq)
		{
			try
			{
				// Failure is reported by returning a message instead of throwing, so callers must
				// compare the result with "OK".
				strQuoteFreq=strQuoteFreq.ToLower();		
				if( ! (strQuoteFreq=="d" || strQuoteFreq=="w" || strQuoteFreq=="m"))
					return "Quote frequency must be d (daily) w (weekly) or m (monthly)";

				if((strStartDate.Length != 8) || (strEndDate.Length != 8))
					return "Dates must be in format: MM/dd/yy";

				string strSDay = strStartDate.Substring(3,2);
				// Only the start month is shifted down by one, so a start month of 03 is sent as
				// a=2 while an end month of 03 is sent as d=03.
				string strSMonth = ((Int32.Parse(strStartDate.Substring(0,2))-1)).ToString();
				string strSYear = strStartDate.Substring(6,2);

				string strEDay = strEndDate.Substring(3,2);
				string strEMonth = strEndDate.Substring(0,2);
				string strEYear = strEndDate.Substring(6,2);

				string strURL = "http://chart.yahoo.com/table.txt?s=" + strSymbol;
				strURL = strURL + "&a="+strSMonth+ "&b=" +strSDay+ "&c="+strSYear;

				strURL = strURL + "&d="+strEMonth+ "&e=" +strEDay+ "&f="+strEYear;
				strURL = strURL + "&g="+strQuoteFreq;

				strURL = strURL + "&q=q&y=0&z=" + strSymbol;
				strURL = strURL + "&x=.txt";
				Uri uri = new Uri(strURL);
				System.Net.WebRequest req = System.Net.WebRequest.Create(uri);
				System.Net.WebResponse resp = req.GetResponse();
				String strOutputStream;
				try
				{
					StreamReader objStreamReader = new StreamReader(resp.GetResponseStream(), System.Text.Encoding.ASCII);
					strOutputStream = objStreamReader.ReadToEnd();
				}
				finally
				{
					resp.Close();
				}

				string[] quotes=strOutputStream.Split('\n');

				// Reversing puts the response's last line first; the loop then skips index 0, the
				// piece after the final newline, and the last index, which was the response's
				// first line, so rows come out in reverse response order.
				Array.Reverse(quotes);

				int quotesLength=quotes.Length-1;

				for(int indx=1; indx < quotesLength; indx++)
				{
					try
					{
						StockPointYahoo stockPoint=new StockPointYahoo();
						stockPoint.setValues(quotes[indx]);
						// Rows with zero volume are dropped, and Pos is set before Add so it
						// matches the index. A row that fails to parse returns at once, leaving
						// the earlier rows in the list.
						if(stockPoint.volume != 0)
						{
							stockPoint.Pos=stockPoints.Count;
							stockPoints.Add(stockPoint);
						}
					}
					catch(Exception ex){
						return ex.Message+": "+ex.StackTrace;
					}
				}
			}
			catch(Exception e){
				return e.Message+" "+e.StackTrace;
			}
			return "OK";
		}  

      /// <summary>
      /// Loads dividends from Yahoo.
      /// </summary>
      public string LoadDividendFromYahoo(Hashtable dividendPoints, string strSymbol, string strStartDate, string strEndDate, string strQuoteFreq)
      {
         try
         {
            strQuoteFreq=strQuoteFreq.ToLower();		
            if( ! (strQuoteFreq=="d" || strQuoteFreq=="w" || strQuoteFreq=="m"))
               return "Quote frequency must be d (daily) w (weekly) or m (monthly)";

            if((strStartDate.Length != 8) || (strEndDate.Length != 8))
               return "Dates must be in format: MM/dd/yy";

            string strSDay = strStartDate.Substring(3,2);
            string strSMonth = ((Int32.Parse(strStartDate.Substring(0,2))-1)).ToString();
            string strSYear = strStartDate.Substring(6,2);

            string strEDay = strEndDate.Substring(3,2);
            string strEMonth = strEndDate.Substring(0,2);
            string strEYear = strEndDate.Substring(6,2);

            string strURL = "http://chart.yahoo.com/table.txt?s=" + strSymbol;
            strURL = strURL + "&a="+strSMonth+ "&b=" +strSDay+ "&c="+strSYear;

            strURL = strURL + "&d="+strEMonth+ "&e=" +strEDay+ "&f="+strEYear;
            strURL = strURL + "&g=v" + "&q=q&y=0&z=" + strSymbol; // g=v gets dividends
            strURL = strURL + "&x=.txt";
            Uri uri = new Uri(strURL);
            System.Net.WebRequest req = System.Net.WebRequest.Create(uri);
            System.Net.WebResponse resp = req.GetResponse();
            String strOutputStream;
            try
            {
               StreamReader objStreamReader = new StreamReader(resp.GetResponseStream(), System.Text.Encoding.ASCII);
               strOutputStream = objStreamReader.ReadToEnd();
            }
            finally
            {
               resp.Close();
            }

            string[] quotes=strOutputStream.Split('\n');

            Array.Reverse(quotes);

            int quotesLength=quotes.Length-1;

            for(int indx=1; indx < quotesLength; indx++)
            {
               try
               {
                  DivPoint divPoint=new DivPoint(quotes[indx]);
                  // Hashtable.Add throws on a second dividend with the same date, which ends the
                  // load with an error message.
                  dividendPoints.Add( divPoint.Date,divPoint);
               }
               catch(Exception ex){
                  return ex.Message+": "+ex.StackTrace;
               }
            }
         }
         catch(Exception e){
            return e.Message+" "+e.StackTrace;
         }
         return "OK";
      }  

	}

	public class StockPointYahoo:StockLib.StockPoint
	{
		private bool _adjust4Splits=true;
		public override StockLib.StockPoint CreateNew()
		{
			return new StockPointYahoo();
		}
		
		public override void setValues(string dataLine)
		{		
			char[] delim={','};
		
			string[] parsedLine=dataLine.Split(delim);
			// Lines with only one field, or whose first field is DATE in any case, leave the point
			// unchanged; a line with fewer than six fields throws on the index. Dates and numbers
			// are parsed with the current culture.
			if( (parsedLine.Length > 1)  && (parsedLine[0].ToUpper().CompareTo("DATE") != 0 )  )
			{
				date=DateTime.Parse(parsedLine[0]);
				open=float.Parse(parsedLine[1]);
				high=float.Parse(parsedLine[2]);
				low=float.Parse(parsedLine[3]);
				close=float.Parse(parsedLine[4]);
				volume=float.Parse(parsedLine[5]);
				// A seventh field becomes adjClose only when the line has exactly seven fields;
				// otherwise adjClose is set to -1.
				if(parsedLine.Length==7 && _adjust4Splits) 
				{
					adjClose=float.Parse(parsedLine[6]);
				}
				else
				{
					adjClose=-1;
				}
			}
		}
	}
}
