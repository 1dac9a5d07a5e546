using System;
using System.Xml.Serialization;
using CECommon.Interfaces;
using CECommon.Settings;

namespace CEActExport.Settings
{
    /// <summary>
    /// A general export profile: documents are written to a folder with an index file of
    /// the fields mapped.
    /// </summary>
    [Serializable]
    public class ExportSettings : SettingsProfile, IExportSettings
    {
        public string ExportFolder { get; set; }

        public ExportFormats ExportFormat { get; set; }

        public string FileEncoding { get; set; } = "utf-8";

        public bool Overwrite { get; set; }

        public ICEContentType DocumentContentType { get; set; } = new CEContentType();

        /// <summary>
        /// A folder needs no logon: no export of this kind sets it.
        /// </summary>
        public Guid AuthenticationSettingsId { get; set; }

        /// <summary>
        /// A folder is no destination with sites: there is none.
        /// </summary>
        [XmlIgnore]
        public IDestination IDestination => null;
    }
}
