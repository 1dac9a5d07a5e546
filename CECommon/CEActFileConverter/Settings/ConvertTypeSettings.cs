using System.Xml.Serialization;
using CECommon.Enums;
using CECommon.Structures;

namespace CEActFileConverter.Settings
{
    /// <summary>
    /// How files of one format (or, as general settings, of every format without settings of its
    /// own) are converted: the target format and the settings of each target.
    /// </summary>
    public class ConvertTypeSettings
    {
        public SupportedFileFormats FileFormat { get; set; }

        public ConversionFormats ConversionFormat { get; set; }

        public PdfSettings PdfSettings { get; set; } = new PdfSettings();

        public TifSettings TifSettings { get; set; } = new TifSettings();

        public JpegSettings JpegSettings { get; set; } = new JpegSettings();

        public CsvSettings CsvSettings { get; set; } = new CsvSettings();

        public ScriptSettings ScriptSettings { get; set; } = new ScriptSettings();

        /// <summary>
        /// The settings of ConversionFormat; null for NONE.
        /// </summary>
        [XmlIgnore]
        public TypeSettings ActiveTypeSettings
        {
            get
            {
                switch (ConversionFormat)
                {
                    case ConversionFormats.PDF:
                        return PdfSettings;
                    case ConversionFormats.TIF:
                        return TifSettings;
                    case ConversionFormats.JPG:
                        return JpegSettings;
                    case ConversionFormats.CSV:
                        return CsvSettings;
                    case ConversionFormats.SCRIPT:
                        return ScriptSettings;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// 1 when these settings convert with the script class, else 0.
        /// </summary>
        public int HasScript(string scriptClass)
        {
            return ConversionFormat == ConversionFormats.SCRIPT && scriptClass != null && scriptClass.Equals(ScriptSettings.ScriptClass) ? 1 : 0;
        }

        public void ReplaceScript(string oldName, string newName)
        {
            if (HasScript(oldName) > 0)
                ScriptSettings.ScriptClass = newName;
        }
    }
}
