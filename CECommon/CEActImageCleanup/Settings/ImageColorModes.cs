namespace CEActImageCleanup.Settings
{
    /// <summary>
    /// The colours a cleaned image keeps.
    /// </summary>
    public enum ImageColorModes
    {
        Color,
        Grayscale,
        BlackWhite
    }
}
