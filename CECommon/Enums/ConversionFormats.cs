namespace CECommon.Enums
{
    /// <summary>
    /// What a file is converted to; NONE keeps it as it is, SCRIPT runs a conversion script.
    /// </summary>
    public enum ConversionFormats
    {
        PDF,
        TIF,
        JPG,
        CSV,
        SCRIPT,
        NONE
    }
}
