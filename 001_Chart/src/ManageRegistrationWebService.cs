/*
 * Wraps a MelneDor.RegistrationService proxy and passes Manager.Finger as the key on every call.
 * HasPayed caches a paid status once the service reports it, so later calls skip the remote
 * lookup. Register turns any exception into false. The two async methods start a request and
 * attach the caller's completion handler.
 */
using StockLib;
using ChartLib;
using System.Windows.Forms;

namespace Chart
{
	public class ManageRegistrationWebService
	{
		/// <summary>
		/// Only ever set to true and never reset, so once it is true this instance answers HasPayed
		/// without contacting the service.
		/// </summary>
		private bool _hasPayed;
		private MelneDor.RegistrationService _registrationService;
		
		public ManageRegistrationWebService()
		{
			_registrationService = new MelneDor.RegistrationService();
		}

		public bool HasPayed()
		{
			if (_hasPayed)
				return true;

			MelneDor.ProgramSettings programSettings = _registrationService.GetProgramSettings(Manager.Finger);

			if (programSettings != null && programSettings.PaymentStatus == MelneDor.PaymentStatusType.Payed)
				_hasPayed = true;


			return _hasPayed;
		}

		public MelneDor.ProgramSettings ProgramSettings
		{
			// Queries the service on every read; unlike HasPayed, nothing is cached here.
			get{	return _registrationService.GetProgramSettings(Manager.Finger);}
		}

		public bool CreateFirstRecord(MelneDor.CreateFirstRecordCompletedEventHandler handler)
		{
			try
			{
				_registrationService.CreateFirstRecordAsync(Manager.Finger);
				_registrationService.CreateFirstRecordCompleted += handler;
			}
			catch{}
			// Returns false in every case, so callers learn the outcome only through the handler.
			return false;
		}

		public void ProgramUsage(MelneDor.ProgramUsageCompletedEventHandler programUsageCompletedEventHandler)
		{
			try
			{
				_registrationService.ProgramUsageAsync(Manager.Finger);
				_registrationService.ProgramUsageCompleted += new MelneDor.ProgramUsageCompletedEventHandler(programUsageCompletedEventHandler);
			}
			catch{}
		}

		public bool Register(
			string firstName,
			string lastName,
			string email,
			string streetAddress,
			string city,
			string state,
			string zipCode)
		{
			try
			{
				bool retVal = _registrationService.Register(Manager.Finger,
					firstName,
					lastName,
					email,
					streetAddress,
					city,
					state,
					zipCode);
				return retVal;
			}
			catch
			{
				return false;
			}
		}
	}
}
