using System;
using CECommon.Settings;

namespace CEActPackaging.Settings
{
    /// <summary>
    /// A packaging profile: which files of a document are put in a package where,
    /// optionally encrypted.
    /// </summary>
    [Serializable]
    public class PackageSettings : SettingsProfile
    {
        public PackageFolderSettings PackageOriginalSettings { get; set; } = new PackageFolderSettings();

        public PackageFolderSettings PackageExportedSettings { get; set; } = new PackageFolderSettings();

        public PackageFolderSettings PackageImportObjectSettings { get; set; } = new PackageFolderSettings();

        public bool IsEncryption { get; set; }

        public string Password { get; set; }
    }
}
