using System;
using System.Collections.Generic;
using System.Linq;
using CECommon;

namespace CEImport.Settings
{
    /// <summary>
    /// A licence as its (decrypted) file holds it: owner, servers, add-ons, volumes and the usage
    /// counted against them. An add-on licence adds to the licence in force.
    /// </summary>
    public class License
    {
        public Guid Id { get; set; }

        public string EndUserName { get; set; }

        public string ResellerName { get; set; }

        public bool IsAddonLicense { get; set; }

        public List<LicensedServer> Servers { get; set; } = new List<LicensedServer>();

        public List<Addons> Addons { get; set; } = new List<Addons>();

        public List<LicenseVolume> Volumes { get; set; } = new List<LicenseVolume>();

        public List<Usage> CountersImport { get; set; } = new List<Usage>();

        /// <summary>
        /// This server's name as the licence gives it; the host's name when the licence does not
        /// name it.
        /// </summary>
        public string CurrentServerName
        {
            get { return Servers.FirstOrDefault(p => p.Name.Equals(LicenseSettings.ServerName, StringComparison.InvariantCultureIgnoreCase))?.Name ?? LicenseSettings.ServerName; }
        }

        public int DocTotalVolumeOneTime { get { return Volumes.Sum(p => p.DocVolumeOneTime); } }

        public int DocTotalVolumeUsedOneTime { get { return CountersImport.Sum(p => p.DocCountOneTime); } }

        public int DocTotalVolumeAvailableOneTime { get { return DocTotalVolumeOneTime - DocTotalVolumeUsedOneTime; } }

        public int DocTotalVolumeYearly { get { return Volumes.Sum(p => p.DocVolumeYearly); } }

        public int DocTotalVolumeUsedYearly { get { return CountersImport.Sum(p => p.DocCountYearlyStats); } }

        public int DocTotalVolumeAvailableYearly { get { return DocTotalVolumeYearly - DocTotalVolumeUsedYearly; } }

        public int ProcessTotalVolumeOneTime { get { return Volumes.Sum(p => p.ProcessVolumeOneTime); } }

        public int ProcessTotalVolumeUsedOneTime { get { return CountersImport.Sum(p => p.ProcessCountOneTime); } }

        public int ProcessTotalVolumeAvailableOneTime { get { return ProcessTotalVolumeOneTime - ProcessTotalVolumeUsedOneTime; } }

        public int ProcessTotalVolumeYearly { get { return Volumes.Sum(p => p.ProcessVolumeYearly); } }

        public int ProcessTotalVolumeUsedYearly { get { return CountersImport.Sum(p => p.ProcessCountYearlyStats); } }

        public int ProcessTotalVolumeAvailableYearly { get { return ProcessTotalVolumeYearly - ProcessTotalVolumeUsedYearly; } }

        /// <summary>
        /// Whether the designer may run on this server under the licence: it must name the server.
        /// (This library shows no errors; showErrors is for the callers that do.)
        /// </summary>
        public bool ValidateDesigner(bool showErrors)
        {
            return Servers.Any(p => p.Name.Equals(LicenseSettings.ServerName, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Adds an add-on licence's servers, add-ons and volumes to this licence.
        /// </summary>
        public void MergeLicenseFile(License addon)
        {
            Servers.AddRange(addon.Servers.Where(p => !Servers.Any(s => s.Name.Equals(p.Name, StringComparison.InvariantCultureIgnoreCase))));
            Addons.AddRange(addon.Addons.Except(Addons));
            Volumes.AddRange(addon.Volumes);
        }
    }
}
