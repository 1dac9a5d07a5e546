using System;
using CECommon.Settings;

namespace CEActElasticFeeder.Settings
{
    /// <summary>
    /// An Elasticsearch feeder profile: the cluster and index documents are fed into.
    /// </summary>
    [Serializable]
    public class ExportSettings : SettingsProfile
    {
        public string HostName { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string IndexName { get; set; }

        public string CertificateFingerprint { get; set; }
    }
}
