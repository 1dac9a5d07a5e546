using System;
using System.Collections.Generic;
using System.Threading;
using CEClassBuilder;
using CECommon.Structures;
using CEImport.Settings;

namespace CEImport.BaseConnectors
{
    /// <summary>
    /// Takes the mails of PST files (Outlook data files) that Importer.ListPstFiles found.
    /// </summary>
    public class PstConnector : BaseConnector
    {
        public PstConnector(Importer importer, bool isTest, IProgress<object> progress, CancellationToken ct)
            : base(importer, isTest, progress, ct)
        {
        }

        /// <summary>
        /// Takes the mails of each PST file of the account's folder.
        /// </summary>
        public override void Import(BaseAccountSettings account, bool includeRuleMatching, string workingFolder, List<ImportedObject> importedObjects)
        {
            foreach (CEFileInfo pstFile in Importer.ListPstFiles(account, account.HostName))
                Import(account, 0, includeRuleMatching, workingFolder, importedObjects, pstFile.FullName);
        }

        /// <summary>
        /// Reading a PST file's folders and mails needs a PST reader, which this build does not
        /// have: the file is reported and the reading refused.
        /// </summary>
        public void Import(BaseAccountSettings account, int userIndex, bool includeRuleMatching, string workingFolder, List<ImportedObject> importedObjects, string pstFileName)
        {
            Progress?.Report("PST file: " + pstFileName);
            throw new NotSupportedException("Reading PST files needs a PST reader, which is not available here: " + pstFileName);
        }
    }
}
