using System;
using CECommon.Settings;

namespace CEActRecognition.Settings
{
    /// <summary>
    /// Profile of the recognition activity: the profiles it runs a document through.
    /// </summary>
    public class RecognitionSettings : SettingsProfile
    {
        public Guid OcrSettingsId { get; set; }

        public Guid BarcodeSettingsId { get; set; }

        public Guid ImageCleanupAdvancedSettingsId { get; set; }

        /// <summary>
        /// The profile a searchable PDF of the document is made with.
        /// </summary>
        public Guid PdfExportSettingsId { get; set; }

        public Guid ZoneRemovalSettingsId { get; set; }
    }
}
