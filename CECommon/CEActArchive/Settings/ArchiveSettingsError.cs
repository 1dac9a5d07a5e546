using System;

namespace CEActArchive.Settings
{
    /// <summary>
    /// Archiving of documents in error.
    /// </summary>
    [Serializable]
    public class ArchiveSettingsError : ArchiveSettings
    {

    }
}
