namespace Chart {
    // Public delegate void definitions.

    /// <summary>This delegate specifies the ChartLayoutCommandEventHandler.</summary>
    public delegate void ChartLayoutCommandEventHandler( object sender, ChartLayoutArg e );
}
