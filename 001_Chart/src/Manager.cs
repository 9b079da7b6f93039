using System;
using System.Collections;
using System.Windows.Forms;

namespace Chart
{
	/// <summary>
	/// The program's shared state: the watch list, the loaded stocks, orders, positions, cash,
	/// the history log, the simulation clock and the registration state.
	/// </summary>
	public class Manager
	{
		public static Hashtable Stocks = new Hashtable();
		public static ArrayList Symbols = new ArrayList(new string[] {"ACME", "BOLT", "CRUX"});
		public static ArrayList Orders = new ArrayList();
		public static Positions Positions = new Positions();
		public static Balance Balance = new Balance(100000f);
		public static float Fee = 9.95f;
		public static History History = new History();
		// The simulation's first day; the quote data must cover it and the 200 days before it.
		public static DateTime StartDate = new DateTime(2026, 3, 2);
		public static IncrStocks IncrStocks = new IncrStocks(StartDate);
		public static string Finger = createFinger();
		public static bool IsFeaturesEnabled;
		public static bool IsWebServiceConnected;
		public static Form1 MainForm;

		public static StockLib.Stock GetStock(string symbol)
		{
			return (StockLib.Stock)Stocks[symbol];
		}

		/// <summary>
		/// Asks the registration service whether the program is paid; at start-up it also
		/// records the first run and the program's usage.
		/// </summary>
		public static void ContactWebService(Form owner, bool isStartUp)
		{
			Cursor cursor = owner.Cursor;
			owner.Cursor = Cursors.WaitCursor;
			try
			{
				ManageRegistrationWebService webService = new ManageRegistrationWebService();
				if (isStartUp)
				{
					webService.CreateFirstRecord(new MelneDor.CreateFirstRecordCompletedEventHandler(webServiceCompleted));
					webService.ProgramUsage(new MelneDor.ProgramUsageCompletedEventHandler(webServiceCompleted));
				}
				IsFeaturesEnabled = webService.HasPayed();
				IsWebServiceConnected = true;
			}
			catch
			{
				IsWebServiceConnected = false;
			}
			owner.Cursor = cursor;
		}

		private static void webServiceCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			IsWebServiceConnected = e.Error == null;
		}

		/// <summary>
		/// A fingerprint of this installation (machine and user), shown as the registration code.
		/// </summary>
		private static string createFinger()
		{
			string id = Environment.MachineName + "/" + Environment.UserName;
			byte[] hash = System.Security.Cryptography.SHA1.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(id));
			return BitConverter.ToString(hash, 0, 8).Replace("-", "");
		}
	}
}
