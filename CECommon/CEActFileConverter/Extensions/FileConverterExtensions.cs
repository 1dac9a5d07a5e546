using CEActFileConverter.Settings;
using CEActRecognition.Settings;
using CECommon.Enums;
using CECommon.Structures;

namespace CEActFileConverter.Extensions
{
    /// <summary>
    /// Questions about a conversion asked before it runs.
    /// </summary>
    public static class FileConverterExtensions
    {
        /// <summary>
        /// True when the file is converted to a PDF that the engine Abbyy writes (a PDF export
        /// profile of that type is linked).
        /// </summary>
        public static bool IsAbbyyConversion(this FileConverter converter, ConvertSettings settings, string fileName)
        {
            if (!System.Enum.TryParse(System.IO.Path.GetExtension(fileName).TrimStart('.'), true, out SupportedFileFormats format))
                return false;
            ConvertTypeSettings typeSettings = settings.GetConvertTypeSettings(format);
            return typeSettings.ConversionFormat == ConversionFormats.PDF && (typeSettings.PdfSettings.PdfExportSettings as PdfExportSettings)?.PdfExportType == PdfExportTypes.ABBYY;
        }
    }
}
