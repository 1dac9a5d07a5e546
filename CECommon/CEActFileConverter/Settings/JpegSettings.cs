namespace CEActFileConverter.Settings
{
    /// <summary>
    /// Conversion to JPEG images, one a page.
    /// </summary>
    public class JpegSettings : TypeSettings
    {
    }
}
