namespace CEActFileConverter.Settings
{
    /// <summary>
    /// A compression profile of JPEG conversions.
    /// </summary>
    public class JpegCompressionSettings : BaseCompressionSettings
    {
    }
}
