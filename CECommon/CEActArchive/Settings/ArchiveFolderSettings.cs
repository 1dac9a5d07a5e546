using System;

namespace CEActArchive.Settings
{
    /// <summary>
    /// Where one kind of file is archived: a folder, a file name prefix and an optional
    /// trigger file.
    /// </summary>
    [Serializable]
    public class ArchiveFolderSettings
    {
        public bool Save { get; set; }

        public string ArchiveFolder { get; set; }

        public string FileNamePrefix { get; set; }

        /// <summary>
        /// A trigger file is written beside each archived file.
        /// </summary>
        public bool CreateTrigger { get; set; }

        public string TriggerExtension { get; set; }

        /// <summary>
        /// The trigger file name drops the archived file's extension.
        /// </summary>
        public bool IsTriggerNoExt { get; set; }

        /// <summary>
        /// The folder must exist; it is not created.
        /// </summary>
        public bool IsRequireFolderExists { get; set; }

        public bool ParseValuesAsText { get; set; }
    }
}
