// Stand-in for the client of the registration (licence) server, which can't be had: it always
// refuses. Register returns false, the settings say UnRegistered, and nothing here unlocks.
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace Chart.MelneDor
{
	public class RegistrationService
	{
		public event CreateFirstRecordCompletedEventHandler CreateFirstRecordCompleted;
		public event ProgramUsageCompletedEventHandler ProgramUsageCompleted;

		public bool Register(string finger, string firstName, string lastName, string email,
			string streetAddress, string city, string state, string zipCode)
		{
			return false;
		}

		public ProgramSettings GetProgramSettings(string finger)
		{
			return new ProgramSettings();
		}

		public void CreateFirstRecordAsync(string finger)
		{
			completeLater(delegate
			{
				if (CreateFirstRecordCompleted != null)
					CreateFirstRecordCompleted(this, new CreateFirstRecordCompletedEventArgs());
			});
		}

		public void ProgramUsageAsync(string finger)
		{
			completeLater(delegate
			{
				if (ProgramUsageCompleted != null)
					ProgramUsageCompleted(this, new ProgramUsageCompletedEventArgs());
			});
		}

		/// <summary>
		/// Raises the event a moment later on the caller's context (the UI thread in a form), so
		/// a handler added just after the call still gets it.
		/// </summary>
		private void completeLater(SendOrPostCallback raise)
		{
			AsyncOperation operation = AsyncOperationManager.CreateOperation(null);
			Task.Delay(100).ContinueWith(delegate { operation.PostOperationCompleted(raise, null); });
		}
	}
}
