namespace CEActRecognition.Settings
{
    /// <summary>
    /// Mixed raster content compression of a written PDF.
    /// </summary>
    public enum AbbyyMrcModes
    {
        Auto,
        Off,
        On
    }
}
