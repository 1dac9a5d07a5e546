using System;
using CECommon.Interfaces;
using CECommon.Settings;

namespace CEActStuf.Settings
{
    /// <summary>
    /// A StUF export profile: the services documents are sent to and the field mappings.
    /// </summary>
    [Serializable]
    public class StufExportSettings : SettingsProfile
    {
        public string EndPointUrlEdcLk01 { get; set; }

        public string EndPointUrlDi02 { get; set; }

        public string ClientCertificatePath { get; set; }

        public string ClientCertificatePassword { get; set; }

        public ICEContentType DocumentContentType { get; set; } = new CEContentType();
    }
}
