namespace ChartLib
{
	/// <summary>
	/// Values start at 1, so a default ChartLayout of 0 matches no named layout.
	/// </summary>
	public enum ChartLayout
	{
		PriceOnly = 1, //only price chart is displayed
		WithVolume, //price and volume chart are displayed
		WithRSI //price, volume and RSI chart are displayed
	}
}
