using System;
using CECommon.Settings;

namespace CEActFileInsertion.Settings
{
    /// <summary>
    /// A file insertion profile: which files are inserted where, and how files named by a
    /// URL are downloaded. The type objects always match their types.
    /// </summary>
    [Serializable]
    public class FileInsertionSettings : SettingsProfile
    {
        public InsertLocations InsertLocation { get; set; }

        /// <summary>
        /// Proxy server of direct downloads.
        /// </summary>
        public string Proxy { get; set; }

        public DownloadTypes DownloadType { get; set; }

        public FileInsertionTypes FileInsertionType { get; set; }

        private DownloadTypeScript downloadTypeObject;
        private ActivityProcessType fileInsertionTypeObject;

        /// <summary>
        /// The script of DownloadType SCRIPT; null for direct downloads.
        /// </summary>
        public DownloadTypeScript DownloadTypeObject
        {
            get { return DownloadType == DownloadTypes.SCRIPT ? downloadTypeObject ??= new DownloadTypeScript() : null; }
            set { downloadTypeObject = value; }
        }

        /// <summary>
        /// The settings of FileInsertionType: FileInsertionTypeFixed, ActivityProcessTypeField or
        /// FileInsertionTypeDuplicate; a new one when the type changed.
        /// </summary>
        public ActivityProcessType FileInsertionTypeObject
        {
            get
            {
                switch (FileInsertionType)
                {
                    case FileInsertionTypes.FIXED:
                        return fileInsertionTypeObject as FileInsertionTypeFixed ?? (fileInsertionTypeObject = new FileInsertionTypeFixed());
                    case FileInsertionTypes.FIELD:
                        return fileInsertionTypeObject as ActivityProcessTypeField ?? (fileInsertionTypeObject = new ActivityProcessTypeField());
                    default:
                        return fileInsertionTypeObject as FileInsertionTypeDuplicate ?? (fileInsertionTypeObject = new FileInsertionTypeDuplicate());
                }
            }
            set { fileInsertionTypeObject = value; }
        }
    }
}
