using System;
using System.Xml.Serialization;
using CECommon.Interfaces;
using VeltaRio.Settings;

namespace CEActDocReview.Settings
{
    /// <summary>
    /// How the documents of one document type are reviewed and trained.
    /// </summary>
    [Serializable]
    public class DocReviewField
    {
        /// <summary>
        /// Id of the document type.
        /// </summary>
        public Guid Id { get; set; }

        public string Name { get; set; }

        public bool IsConfirm { get; set; }

        /// <summary>
        /// Documents can be assigned this type.
        /// </summary>
        public bool IsAssignable { get; set; }

        public bool IsConfirmUntrained { get; set; }

        public int MinConfidence { get; set; }

        public int MinPages { get; set; }

        public int MaxPages { get; set; }

        /// <summary>
        /// Samples needed before the classifier is trained.
        /// </summary>
        public int MinSamples { get; set; }

        public bool IsLockTraining { get; set; }

        /// <summary>
        /// A field of the built-in default profile.
        /// </summary>
        public bool IsDefaultSettings { get; set; }

        /// <summary>
        /// Id of the classifier locator of the document type.
        /// </summary>
        public Guid LocatorId { get; set; }

        /// <summary>
        /// The locator of LocatorId.
        /// </summary>
        [XmlIgnore]
        public ILocator Locator
        {
            get { return LocatorsCollection.GetItem(LocatorId); }
            set { LocatorId = value?.Id ?? Guid.Empty; }
        }
    }
}
