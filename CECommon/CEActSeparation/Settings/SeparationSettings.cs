using System;
using CECommon.Settings;

namespace CEActSeparation.Settings
{
    /// <summary>
    /// A separation profile: where the pages of a document are separated into new
    /// documents.
    /// </summary>
    [Serializable]
    public class SeparationSettings : SettingsProfile
    {
        public SeparationTypes SeparationType { get; set; }

        /// <summary>
        /// The locator whose finds separate.
        /// </summary>
        public Guid LocatorId { get; set; }

        /// <summary>
        /// A page found starts a document (else it ends one).
        /// </summary>
        public bool IsFirstPageSeparator { get; set; }

        /// <summary>
        /// The parts become new documents (else new media).
        /// </summary>
        public bool IsCreateNewDocuments { get; set; }

        /// <summary>
        /// Pages removed at each separation (separator sheets).
        /// </summary>
        public int PagesToRemove { get; set; }

        public int Step { get; set; } = 1;

        /// <summary>
        /// The pages that start a document, e.g. "1,4,7".
        /// </summary>
        public string PagesIndices { get; set; }
    }
}
