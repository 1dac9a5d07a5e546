namespace CEActFileConverter.Settings
{
    /// <summary>
    /// Conversion of sheets to separated text.
    /// </summary>
    public class CsvSettings : TypeSettings
    {
        public ExcelConversionFormats ExcelConversionFormat { get; set; }

        public string ExcelTxtSeparator { get; set; } = ";";
    }
}
