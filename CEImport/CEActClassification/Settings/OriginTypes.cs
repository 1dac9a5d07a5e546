namespace CEActClassification.Settings
{
    /// <summary>
    /// Where a document's file comes from: imported as it is, or generated (converted) from it.
    /// </summary>
    public enum OriginTypes
    {
        Original,
        Generated
    }
}
