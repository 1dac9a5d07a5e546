using System;
using CECommon.Interfaces;
using CECommon.Settings;

namespace CEActStuf.Settings
{
    /// <summary>
    /// A StUF import profile: the service documents are fetched from and the field
    /// mappings.
    /// </summary>
    [Serializable]
    public class StufImportSettings : SettingsProfile
    {
        public string EndPointUrl { get; set; }

        public string ClientCertificatePath { get; set; }

        public string ClientCertificatePassword { get; set; }

        public ICEContentType DocumentContentType { get; set; } = new CEContentType();
    }
}
