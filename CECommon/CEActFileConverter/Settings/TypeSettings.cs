using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using CECommon.Enums;
using CECommon.Settings;

namespace CEActFileConverter.Settings
{
    /// <summary>
    /// Settings of one target format of a conversion: the profiles it links, the options of
    /// sheet and XML sources and the passwords of encrypted sources.
    /// </summary>
    [XmlInclude(typeof(PdfSettings))]
    [XmlInclude(typeof(TifSettings))]
    [XmlInclude(typeof(JpegSettings))]
    [XmlInclude(typeof(CsvSettings))]
    [XmlInclude(typeof(ScriptSettings))]
    public class TypeSettings
    {
        private SettingsProfile imageCleanupSettings;
        private SettingsProfile compressionSettings;

        public Guid ImageCleanupSettingsId { get; set; }

        /// <summary>
        /// The profile of the loaded configuration with ImageCleanupSettingsId; setting it sets
        /// ImageCleanupSettingsId.
        /// </summary>
        [XmlIgnore]
        public SettingsProfile ImageCleanupSettings
        {
            get => SettingsProfile.Find?.Invoke(ImageCleanupSettingsId) ?? imageCleanupSettings;
            set { imageCleanupSettings = value; ImageCleanupSettingsId = value?.Id ?? Guid.Empty; }
        }

        public Guid CompressionSettingsId { get; set; }

        /// <summary>
        /// The profile of the loaded configuration with CompressionSettingsId; setting it sets
        /// CompressionSettingsId.
        /// </summary>
        [XmlIgnore]
        public SettingsProfile CompressionSettings
        {
            get => SettingsProfile.Find?.Invoke(CompressionSettingsId) ?? compressionSettings;
            set { compressionSettings = value; CompressionSettingsId = value?.Id ?? Guid.Empty; }
        }

        /// <summary>
        /// An XML invoice (UBL) is converted to its image instead of its text.
        /// </summary>
        public bool XmlUblToImage { get; set; }

        public ScalingFormats ExcelScalingFormat { get; set; }

        public bool ExcelAutofitColumns { get; set; }

        public bool ExcelDeleteBlankColumns { get; set; }

        /// <summary>
        /// Each sheet becomes a document of its own.
        /// </summary>
        public bool ExcelCreateSubDocuments { get; set; }

        /// <summary>
        /// Scale in percent below which an A3 page is an error; 0 is none.
        /// </summary>
        public int ExcelThrowErrorBelowA3Scale { get; set; }

        /// <summary>
        /// Number of pages above which a sheet is an error; 0 is none.
        /// </summary>
        public int ExcelThrowErrorOnMaxPages { get; set; }

        public bool ExcelMergeSheets { get; set; }

        public List<string> PdfPassWords { get; set; } = new List<string>();

        public List<string> ExcelPassWords { get; set; } = new List<string>();

        public List<string> WordPassWords { get; set; } = new List<string>();

        public List<string> PptPassWords { get; set; } = new List<string>();
    }
}
