namespace CEActFileConverter.Settings
{
    /// <summary>
    /// Conversion to TIFF images.
    /// </summary>
    public class TifSettings : TypeSettings
    {
    }
}
