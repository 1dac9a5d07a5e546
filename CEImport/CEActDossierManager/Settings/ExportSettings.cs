using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using CECommon.Settings;
using CEImport.Settings;

namespace CEActDossierManager.Settings
{
    /// <summary>
    /// A dossier manager export profile: its kind with its settings and the logon profile.
    /// </summary>
    [Serializable]
    public class ExportSettings : SettingsProfile
    {
        public Guid AuthenticationSettingsId { get; set; }

        public ExportTypes ExportType { get; set; }

        public IExportTypeSettings ExportTypeSettings { get; set; } = new ExportTypeSettingsCreateDossier();

        public enum ExportTypes
        {
            [Description("Create dossier")]
            CreateDossier,
            [Description("Create child documents")]
            CreateChildDocuments
        }

        /// <summary>
        /// The logon profile of AuthenticationSettingsId.
        /// </summary>
        [XmlIgnore]
        public AuthenticationSettings AuthenticationSettings
        {
            get { return ProfilesCollection.DossierManagerAuthenticationProfiles.FirstOrDefault(p => p.Id.Equals(AuthenticationSettingsId)) as AuthenticationSettings; }
            set { AuthenticationSettingsId = value?.Id ?? Guid.Empty; }
        }

        /// <summary>
        /// Sets the kind of export with new settings of that kind.
        /// </summary>
        public void SetExportType(ExportTypes exportType)
        {
            ExportType = exportType;
            ExportTypeSettings = exportType == ExportTypes.CreateDossier ? new ExportTypeSettingsCreateDossier() : new ExportTypeSettingsCreateChildDocuments();
        }
    }
}
