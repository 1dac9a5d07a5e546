using System;

namespace CEActArchive.Settings
{
    /// <summary>
    /// Archiving of imported documents.
    /// </summary>
    [Serializable]
    public class ArchiveSettingsImported : ArchiveSettings
    {

    }
}
