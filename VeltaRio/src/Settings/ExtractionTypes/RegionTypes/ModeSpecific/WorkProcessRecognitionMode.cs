namespace VeltaRio.Settings.ExtractionTypes.RegionTypes.ModeSpecific
{
    /// <summary>
    /// Whether a selection list model suggests the work process too: off, from the catalog, or
    /// from the catalog ranked.
    /// </summary>
    public enum WorkProcessRecognitionMode
    {
        Off,
        Catalog,
        RankedCatalog
    }
}
