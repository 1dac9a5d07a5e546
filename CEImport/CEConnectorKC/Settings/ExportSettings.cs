using System;
using System.Linq;
using System.Xml.Serialization;
using CECommon.Interfaces;
using CECommon.Settings;
using CEImport.Settings;

namespace CEConnectorKC.Settings
{
    /// <summary>
    /// A Kofax Capture export profile: the batch a document is released into, its classes
    /// and the field mappings, and the logon profile.
    /// </summary>
    [Serializable]
    public class ExportSettings : SettingsProfile, IExportSettings
    {
        public Guid AuthenticationSettingsId { get; set; }

        public ICEContentType BatchClass { get; set; }

        public ICEContentType DocumentClass { get; set; }

        public ICEContentType FolderClass { get; set; }

        public ICEContentType FormType { get; set; }

        public string BatchNameFormat { get; set; }

        public string BatchDescription { get; set; }

        public int BatchPriority { get; set; } = 5;

        public bool EnableAutomaticSeparationAndFormId { get; set; }

        /// <summary>
        /// Seconds to wait for Kofax Capture.
        /// </summary>
        public int ResponseTimeout { get; set; } = 60;

        /// <summary>
        /// The logon profile of AuthenticationSettingsId.
        /// </summary>
        [XmlIgnore]
        public AuthenticationSettings AuthenticationSettings
        {
            get { return ProfilesCollection.KcAuthenticationProfiles.FirstOrDefault(p => p.Id.Equals(AuthenticationSettingsId)) as AuthenticationSettings; }
            set { AuthenticationSettingsId = value?.Id ?? Guid.Empty; }
        }

        /// <summary>
        /// Kofax Capture is no destination of folders: there is none.
        /// </summary>
        [XmlIgnore]
        public IDestination IDestination => null;

        /// <summary>
        /// The document class is the content type documents are released as.
        /// </summary>
        [XmlIgnore]
        public ICEContentType DocumentContentType
        {
            get { return DocumentClass; }
            set { DocumentClass = value; }
        }
    }
}
