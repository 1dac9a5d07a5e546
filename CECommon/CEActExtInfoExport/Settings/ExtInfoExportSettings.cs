/*
 * Settings profile for the ExtInfo export: the Excel file it writes, and whether files that
 * already exist are overwritten.
 */
using System;
using CECommon.Settings;

namespace CEActExtInfoExport.Settings
{
    /// <summary>
    /// An ExtInfo export profile.
    /// </summary>
    [Serializable]
    public class ExtInfoExportSettings : SettingsProfile
    {
        public XlsArchiveSettings ArchiveXlsSettings { get; set; } = new XlsArchiveSettings();

        public bool Overwrite { get; set; }
    }
}
