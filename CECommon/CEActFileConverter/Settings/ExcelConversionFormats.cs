namespace CEActFileConverter.Settings
{
    /// <summary>
    /// What a sheet is converted to.
    /// </summary>
    public enum ExcelConversionFormats
    {
        CSV,
        TXT
    }
}
