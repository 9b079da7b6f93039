// Stand-in for the registration server's settings record: the stand-in server only ever
// hands out UnRegistered (unpaid).
namespace Chart.MelneDor
{
	public class ProgramSettings
	{
		public PaymentStatusType PaymentStatus
		{
			get { return PaymentStatusType.UnRegistered; }
		}
	}
}
