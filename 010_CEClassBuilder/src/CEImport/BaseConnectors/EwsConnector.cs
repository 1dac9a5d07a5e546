using System;
using System.Collections.Generic;
using System.Threading;
using CEClassBuilder;
using CECommon.Structures;
using CEImport.Settings;

namespace CEImport.BaseConnectors
{
    /// <summary>
    /// Reads Exchange mailboxes through EWS (Exchange Web Services).
    /// </summary>
    public class EwsConnector : BaseMailConnector
    {
        public EwsConnector(Importer importer, bool isTest, IProgress<object> progress, CancellationToken ct)
            : base(importer, isTest, progress, ct)
        {
        }

        /// <summary>
        /// The EWS (Exchange Web Services) client library is not part of this build: the mailbox is reported and the
        /// reading refused.
        /// </summary>
        public override void Import(BaseAccountSettings account, int userIndex, bool includeRuleMatching, string workingFolder, List<ImportedObject> importedObjects)
        {
            Progress?.Report("Mailbox: " + account.MailAccountUsers[userIndex].UserName + " on " + account.HostName);
            throw new NotSupportedException("Reading mailboxes through EWS (Exchange Web Services) needs its client library, which is not available here");
        }
    }
}
