using System;
using System.Linq;
using VeltaRio.Settings.ExtractionTypes;

namespace VeltaRio.Settings.Patterns.PatternTypes
{
    /// <summary>
    /// A locator run on the documents of a target; its results are matched against the match
    /// object. Copied, it keeps the locator as its id (LocatorId) and finds it again on paste.
    /// </summary>
    [Serializable]
    public class PatternTypeLocator : PatternTypeSimple
    {
        public enum TargetTypes
        {
            All,
            Attachments,
            Folders,
            Mails,
            BrateriaArchive,
            RelatedArchive
        }

        [System.Xml.Serialization.XmlIgnore]
        public BaseLocator Locator { get; set; }

        public Guid LocatorId { get; set; }

        public TargetTypes TargetType { get; set; }

        /// <summary>
        /// Regular expression on the file names of the documents the locator runs on (target
        /// All).
        /// </summary>
        public string FileCriteria { get; set; } = ".*";

        public override void StoreItems()
        {
            LocatorId = Locator?.Id ?? Guid.Empty;
            Locator = null;
        }

        public override void UnStoreItems()
        {
            Locator = LocatorsCollection.AllItems.FirstOrDefault(p => p.Id.Equals(LocatorId));
        }
    }
}
