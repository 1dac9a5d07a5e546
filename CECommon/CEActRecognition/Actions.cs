namespace CEActRecognition
{
    /// <summary>
    /// What the recognition sub-process is asked to do (its fourth argument, as a number).
    /// </summary>
    public enum Actions
    {
        FullOcr,
        Barcode,
        CreateSearchableDocument
    }
}
