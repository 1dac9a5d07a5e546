using System;

namespace CEImport.Settings
{
    /// <summary>
    /// Names one mail folder has (e.g. in mailboxes of other languages), separated by ';': a
    /// folder of any of these names is taken as the first.
    /// </summary>
    [Serializable]
    public class MailFolderAlias
    {
        public MailFolderAlias()
        {
        }

        public MailFolderAlias(string aliases)
        {
            Aliases = aliases;
        }

        public string Aliases { get; set; }
    }
}
