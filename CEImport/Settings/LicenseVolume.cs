namespace CEImport.Settings
{
    /// <summary>
    /// A volume a licence grants: documents and processes, once or each year, or unlimited.
    /// </summary>
    public class LicenseVolume
    {
        public int DocVolumeOneTime { get; set; }

        public int DocVolumeYearly { get; set; }

        public int ProcessVolumeOneTime { get; set; }

        public int ProcessVolumeYearly { get; set; }

        public bool IsDocUnlimited { get; set; }

        public bool IsProcessUnlimited { get; set; }
    }
}
