using System;
using System.Collections.Generic;
using System.Threading;
using CEClassBuilder;
using CECommon.Structures;
using CEImport.Settings;

namespace CEImport.BaseConnectors
{
    /// <summary>
    /// Reads Exchange mailboxes through MS Graph.
    /// </summary>
    public class GraphConnector : BaseMailConnector
    {
        public GraphConnector(Importer importer, bool isTest, IProgress<object> progress, CancellationToken ct)
            : base(importer, isTest, progress, ct)
        {
        }

        /// <summary>
        /// The MS Graph client library is not part of this build: the mailbox is reported and the
        /// reading refused.
        /// </summary>
        public override void Import(BaseAccountSettings account, int userIndex, bool includeRuleMatching, string workingFolder, List<ImportedObject> importedObjects)
        {
            Progress?.Report("Mailbox: " + account.MailAccountUsers[userIndex].UserName + " on " + account.HostName);
            throw new NotSupportedException("Reading mailboxes through MS Graph needs its client library, which is not available here");
        }
    }
}
