using System;

namespace CECommon.Structures
{
    /// <summary>
    /// One message reported through an IProgress of a running process.
    /// </summary>
    public class ProgressMessage
    {
        public ProgressMessage()
        {
        }

        public ProgressMessage(string text, int processId = 0, ProgressTypes type = ProgressTypes.Normal)
        {
            Text = text;
            this.processId = processId;
            Type = type;
        }

        public string Text { get; set; }

        public ProgressTypes Type { get; set; } = ProgressTypes.Normal;

        public Exception Exception { get; set; }

        /// <summary>
        /// Number of the sub-process that reported the message; 0 for the main process.
        /// </summary>
        public int processId { get; set; }

        /// <summary>
        /// The document process the message is about, if any.
        /// </summary>
        public CECommon.Interfaces.IDocumentProcess DocProcess { get; set; }

        /// <summary>
        /// True when the message is about sending a mail.
        /// </summary>
        public bool IsSendMail { get; set; }

        /// <summary>
        /// An object the message carries (of ProgressTypes.List), e.g. an item found by a
        /// connection test.
        /// </summary>
        public object Object { get; set; }
    }
}
