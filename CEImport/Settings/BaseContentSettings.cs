using System;
using System.Collections.Generic;
using CECommon;
using CECommon.Settings;
using CECommon.Structures;

namespace CEImport.Settings
{
    /// <summary>
    /// A content profile: which files of an imported object become documents, and how mails,
    /// zips and extensions are handled.
    /// </summary>
    [Serializable]
    public class BaseContentSettings : SettingsProfile
    {
        public List<SupportedFileFormats> SelectedFileFormats { get; set; } = new List<SupportedFileFormats>();

        /// <summary>
        /// Regular expressions on the names of files passed by.
        /// </summary>
        public List<string> IgnoredFileFormats { get; set; } = new List<string>();

        public List<ExtensionReplacement> ExtensionReplacements { get; set; } = new List<ExtensionReplacement>();

        public UnsupportedContentLogics UnsupportedContentLogic { get; set; }

        public bool ImportOriginals { get; set; }

        public ZipFileHandling ZipFileHandling { get; set; }

        public List<string> ZipFilePassWords { get; set; } = new List<string>();

        public MailImportHandling MailImportHandling { get; set; }

        public UserFileNameContentTypes UserFileNameContentType { get; set; }

        public MailImportContentStructures ImportContentStructure { get; set; }

        public MessageSaveFormats MessageSaveFormat { get; set; }

        public MailAttachmentTypes ImportAttachmentType { get; set; }

        public EmbeddedMessageHandling EmbeddedMessageHandling { get; set; }

        public bool ImportMessageFile { get; set; }

        public bool GenerateBodyInSeparateProcess { get; set; }

        public bool BodyWithMessageHeader { get; set; }
    }
}
