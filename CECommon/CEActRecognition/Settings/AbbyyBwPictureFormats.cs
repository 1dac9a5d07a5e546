namespace CEActRecognition.Settings
{
    /// <summary>
    /// Image format of the black-and-white pictures of a written PDF.
    /// </summary>
    public enum AbbyyBwPictureFormats
    {
        Auto,
        CcittGroup4,
        Jbig2,
        Png
    }
}
