using System;

namespace CEActExtInfoExport.Settings
{
    /// <summary>
    /// The Excel file the ExtInfo export writes: folder, file name and logo.
    /// </summary>
    [Serializable]
    public class XlsArchiveSettings
    {
        public string ArchiveFolder { get; set; }

        public string FileName { get; set; }

        public string LogoFilename { get; set; }

        public bool ParseValuesAsText { get; set; }
    }
}
