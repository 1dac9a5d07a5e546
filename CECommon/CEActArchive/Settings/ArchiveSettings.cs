using System;
using CECommon.Settings;

namespace CEActArchive.Settings
{
    /// <summary>
    /// An archiving profile: which files of a document are archived where.
    /// </summary>
    [Serializable]
    public class ArchiveSettings : SettingsProfile
    {
        public ArchiveFolderSettings ArchiveOriginalSettings { get; set; } = new ArchiveFolderSettings();

        public ArchiveFolderSettings ArchiveExportedSettings { get; set; } = new ArchiveFolderSettings();

        public ArchiveFolderSettings ArchiveImportObjectSettings { get; set; } = new ArchiveFolderSettings();

        public ArchiveFolderSettings ArchiveMessageReplySettings { get; set; } = new ArchiveFolderSettings();

        public ArchiveFolderSettings ArchiveErrorDocumentsSettings { get; set; } = new ArchiveFolderSettings();

        /// <summary>
        /// Files already archived are overwritten.
        /// </summary>
        public bool Overwrite { get; set; }
    }
}
