/*
 * A document review profile holds one DocReviewField per reviewed document type in
 * DocReviewFields, plus the flags, tags and captions of the review screen. RemoveDocumentField
 * takes entries out of that list by name.
 */
using System;
using System.Collections.Generic;
using CECommon.Settings;

namespace CEActDocReview.Settings
{
    /// <summary>
    /// A document review profile: the document types reviewed and the review screen.
    /// </summary>
    [Serializable]
    public class DocReviewSettings : SettingsProfile
    {
        public List<DocReviewField> DocReviewFields { get; set; } = new List<DocReviewField>();

        public bool AllowUnclassifiedDocuments { get; set; }

        public bool IsTrainingOnlyMode { get; set; }

        public string ProfileTag { get; set; }

        public string ProfileTagExtra { get; set; }

        public string DocumentCaption1 { get; set; }

        public string DocumentCaption2 { get; set; }

        public string DocumentCaption3 { get; set; }

        public CloseBatchDialogLogic CloseBatchDialogLogic { get; set; }

        public InvalidDocReviewActions InvalidDocReviewAction { get; set; }

        public void RemoveDocumentField(string name)
        {
            // Every entry whose name equals name, ignoring case in the invariant culture, is
            // removed, not just the first. A name with no match leaves the list unchanged, and a
            // null name removes only the entries whose name is null.
            DocReviewFields.RemoveAll(p => string.Equals(p.Name, name, StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
