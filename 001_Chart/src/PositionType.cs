namespace Chart
{
	/// <summary>
	/// position type
	/// </summary>
	public enum PositionType
	{
		/// <summary>
		/// SHORT is first, so it is the default (zero) value.
		/// </summary>
		SHORT,
		LONG
	}
}
