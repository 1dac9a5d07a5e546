namespace CEActRecognition.Settings
{
    /// <summary>
    /// What a written PDF holds: the page image, its text, or both.
    /// </summary>
    public enum AbbyyExportModes
    {
        ImageOnly,
        TextOnly,
        ImageOnText,
        TextOverImage
    }
}
