using System;

namespace CEImport.Settings
{
    /// <summary>
    /// A mailbox of a mail account and how to log on to it.
    /// </summary>
    [Serializable]
    public class MailAccountUser
    {
        public MailAccountUser()
        {
        }

        public MailAccountUser(string userName, string passWord)
        {
            UserName = userName;
            PassWord = passWord;
        }

        public string UserName { get; set; }

        public string PassWord { get; set; }

        /// <summary>
        /// The mailbox to read; the user's own when empty.
        /// </summary>
        public string Mailbox { get; set; }

        public string Description { get; set; }

        public string ClientSecret { get; set; }

        public bool IsWindowsAuthentication { get; set; }

        public bool Enabled { get; set; } = true;
    }
}
