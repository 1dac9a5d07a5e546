using System;
using CECommon;
using CECommon.Settings;

namespace CEImport.Settings
{
    /// <summary>
    /// Profile of a completion activity: what is done with a handled item. Members come with the
    /// parts that use them.
    /// </summary>
    [Serializable]
    public class CompletionSettings : SettingsProfile
    {
        public FinalizeLogic FinalizeLogicMail { get; set; }

        public FinalizeLogic FinalizeLogicFile { get; set; }

        /// <summary>
        /// The target mail folder is typed in rather than chosen from the account's folders.
        /// </summary>
        public bool IsMailFolderCustom { get; set; }

        public bool SetAsRead { get; set; }

        /// <summary>
        /// The mail folder a handled mail moves to when FinalizeLogicMail is MailFolder.
        /// </summary>
        public string MailFolderTargetPath { get; set; }
    }
}
