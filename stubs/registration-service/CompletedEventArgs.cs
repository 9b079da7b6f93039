// Stand-ins for the registration server client's event arguments. The stand-in server raises
// the first two with no error and no answer.
using System;
using System.ComponentModel;

namespace Chart.MelneDor
{
	public class CreateFirstRecordCompletedEventArgs : AsyncCompletedEventArgs
	{
		internal CreateFirstRecordCompletedEventArgs() : base(null, false, null) {}
	}

	public class ProgramUsageCompletedEventArgs : AsyncCompletedEventArgs
	{
		internal ProgramUsageCompletedEventArgs() : base(null, false, null) {}
	}

	// Named by the delegates only; the stand-in never raises them.
	public class GetProgramSettingsCompletedEventArgs : EventArgs {}

	public class RegisterCompletedEventArgs : EventArgs {}
}
