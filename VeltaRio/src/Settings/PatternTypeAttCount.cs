using System;
using CECommon.Structures;

namespace VeltaRio.Settings
{
    /// <summary>
    /// Counts a mail's attachments of a kind whose names match (Include) or do not match
    /// (Exclude) the pattern's match object, and compares the count with Count.
    /// </summary>
    [Serializable]
    public class PatternTypeAttCount : PatternTypeSimple
    {
        public enum AttCountTypes
        {
            Include,
            Exclude
        }

        public MailAttachmentTypes AttachmentType { get; set; }

        public AttCountTypes AttCountType { get; set; }

        public CompareLogic CompareLogic { get; set; }

        public int Count { get; set; }
    }
}
