using System;
using System.Collections.Generic;
using System.Threading;
using CEClassBuilder;
using CECommon.Structures;
using CEImport.Settings;

namespace CEImport.BaseConnectors
{
    /// <summary>
    /// Takes the mails of the mailboxes (MailAccountUsers) of a mail account.
    /// </summary>
    public abstract class BaseMailConnector : BaseConnector
    {
        protected BaseMailConnector(Importer importer, bool isTest, IProgress<object> progress, CancellationToken ct)
            : base(importer, isTest, progress, ct)
        {
        }

        /// <summary>
        /// Takes the mails of each enabled user of the account.
        /// </summary>
        public override void Import(BaseAccountSettings account, bool includeRuleMatching, string workingFolder, List<ImportedObject> importedObjects)
        {
            for (int i = 0; i < account.MailAccountUsers.Count; i++)
            {
                if (account.MailAccountUsers[i].Enabled)
                    Import(account, i, includeRuleMatching, workingFolder, importedObjects);
            }
        }

        /// <summary>
        /// Reads the mailbox of the user at userIndex: reports its folders (a List of MailFolder)
        /// and, from the account's folders, each mail as an ImportInfo.
        /// </summary>
        public abstract void Import(BaseAccountSettings account, int userIndex, bool includeRuleMatching, string workingFolder, List<ImportedObject> importedObjects);
    }
}
