using System;
using System.Collections.Generic;
using System.IO;

namespace CECommon.Structures
{
    /// <summary>
    /// One object an import found (a file, or a mail with its attachments as children), what the
    /// rules are matched against and what a connection test lists.
    /// </summary>
    public class ImportInfo
    {
        public ImportInfo()
        {
        }

        public ImportInfo(ImportObjectTypes objectType)
        {
            ObjectType = objectType;
        }

        public ImportObjectTypes ObjectType { get; set; }

        public string FileNameFull { get; set; }

        public string FolderNameFull { get; set; }

        public string FileName => Path.GetFileName(FileNameFull);

        public string FolderName => FolderNameFull;

        public DateTime DateCreated { get; set; }

        /// <summary>
        /// When a mail was received, or when a file was last written.
        /// </summary>
        public DateTime DateReceived { get; set; }

        public string From { get; set; }

        public string To { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public string BodyHtml { get; set; }

        /// <summary>
        /// The mailbox (user) a mail was read from.
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// Path of the mail folder a mail was read from, folders separated by '/'.
        /// </summary>
        public string ParentMailFolder { get; set; }

        public string PstFileNameFull { get; set; }

        /// <summary>
        /// The documents of the object: the file itself, or the attachments of a mail.
        /// </summary>
        public List<WorkflowDocument> Children { get; set; } = new List<WorkflowDocument>();

        public List<ImportField> ImportFields { get; set; } = new List<ImportField>();

        /// <summary>
        /// Names of the rules that matched the object, separated by "; ".
        /// </summary>
        public string RulesString { get; set; }

        /// <summary>
        /// The workflow (or other container) the matched rules send the object to.
        /// </summary>
        public object MatchedContainer { get; set; }
    }
}
