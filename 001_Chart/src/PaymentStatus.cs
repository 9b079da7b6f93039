namespace Chart
{
	/// <summary>
	/// payment type
	/// </summary>
	public enum PaymentStatus
	{
		/// <summary>
		/// Unknown is first, so it is the default (zero) value.
		/// </summary>
		Unknown,
		UnRegistered,	// => not registered
		Payed,			// => registered ( payed )
		Waiting,		// => waiting for payment
		Expired			// => was payed but time is expired.
	}
}
