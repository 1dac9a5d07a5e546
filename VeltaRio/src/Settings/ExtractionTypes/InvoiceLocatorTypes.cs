namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// How much of the invoice locator's settings the editor shows.
    /// </summary>
    public enum InvoiceLocatorTypes
    {
        Standard,
        Advanced
    }
}
