namespace CECommon.Enums
{
    /// <summary>
    /// How a sheet is scaled onto pages.
    /// </summary>
    public enum ScalingFormats
    {
        NoScaling,
        FitToPageWidth,
        FitToPage
    }
}
