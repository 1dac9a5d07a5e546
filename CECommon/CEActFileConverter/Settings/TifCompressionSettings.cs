namespace CEActFileConverter.Settings
{
    /// <summary>
    /// A compression profile of TIFF conversions.
    /// </summary>
    public class TifCompressionSettings : BaseCompressionSettings
    {
    }
}
