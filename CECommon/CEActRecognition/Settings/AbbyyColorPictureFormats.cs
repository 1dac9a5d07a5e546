namespace CEActRecognition.Settings
{
    /// <summary>
    /// Image format of the colour pictures of a written PDF.
    /// </summary>
    public enum AbbyyColorPictureFormats
    {
        Auto,
        Jpeg,
        Jpeg2000,
        Png
    }
}
