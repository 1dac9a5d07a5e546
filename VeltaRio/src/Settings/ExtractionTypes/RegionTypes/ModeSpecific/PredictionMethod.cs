namespace VeltaRio.Settings.ExtractionTypes.RegionTypes.ModeSpecific
{
    /// <summary>
    /// How a selection list model predicts: its SVM alone, or the SVM with catalog matching.
    /// </summary>
    public enum PredictionMethod
    {
        SvmOnly,
        SvmCatalog
    }
}
