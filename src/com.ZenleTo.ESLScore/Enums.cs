namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Pilot flight class as stored in the Pilot table's FlightClass column.
    /// </summary>
    public enum FlightClass
    {
        Novice = 0,
        Sportsman = 1,
        Expert = 2
    }

    /// <summary>
    /// Values of Settings.PrintPreviewOption: AUTO_PRINT prints at once,
    /// ALWAYS_PREVIEW leaves the preview open, PREVIEW asks whether to preview.
    /// </summary>
    public enum PrintPreviewOption
    {
        AUTO_PRINT = 0,
        ALWAYS_PREVIEW = 1,
        PREVIEW = 2
    }
}
