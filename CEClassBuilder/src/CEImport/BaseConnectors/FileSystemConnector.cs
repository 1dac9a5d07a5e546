using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using CEClassBuilder;
using CECommon.Structures;
using CEImport.Settings;

namespace CEImport.BaseConnectors
{
    /// <summary>
    /// Takes the files of an account's folder (HostName), with its sub folders when
    /// ImportRecursive.
    /// </summary>
    public class FileSystemConnector : BaseConnector
    {
        public FileSystemConnector(Importer importer, bool isTest, IProgress<object> progress, CancellationToken ct)
            : base(importer, isTest, progress, ct)
        {
        }

        /// <summary>
        /// The files whose name matches FileNamePattern and that were last written between
        /// MaxDateReceived and MaxDateReceivedTo, oldest first, at most MaxImportsPerPolling
        /// (all when 0). A file already imported, or with an .imp or .err file beside it when the
        /// account prevents those, is passed by. Each file is reported as an ImportInfo, with the
        /// rules it matched when includeRuleMatching.
        /// </summary>
        public override void Import(BaseAccountSettings account, bool includeRuleMatching, string workingFolder, List<ImportedObject> importedObjects)
        {
            if (string.IsNullOrWhiteSpace(account.HostName) || !Directory.Exists(account.HostName))
                throw new DirectoryNotFoundException("Import folder not found: " + account.HostName);

            Progress?.Report("Listing files of " + account.HostName);
            Regex fileNamePattern = new Regex(string.IsNullOrEmpty(account.FileNamePattern) ? ".*" : account.FileNamePattern, RegexOptions.IgnoreCase);
            IEnumerable<FileInfo> files = new DirectoryInfo(account.HostName)
                .EnumerateFiles("*", account.ImportRecursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
                .Where(p => fileNamePattern.IsMatch(p.Name)
                    && !p.Extension.Equals(".imp", StringComparison.OrdinalIgnoreCase) && !p.Extension.Equals(".err", StringComparison.OrdinalIgnoreCase)
                    && !(account.PreventImpFile && File.Exists(p.FullName + ".imp"))
                    && !(account.PreventErrFile && File.Exists(p.FullName + ".err"))
                    && p.LastWriteTime >= account.MaxDateReceived && p.LastWriteTime <= account.MaxDateReceivedTo
                    && !importedObjects.Any(o => o.Id == p.FullName))
                .OrderBy(p => p.LastWriteTime);
            if (account.MaxImportsPerPolling > 0)
                files = files.Take(account.MaxImportsPerPolling);

            int count = 0;
            foreach (FileInfo file in files)
            {
                Ct.ThrowIfCancellationRequested();
                var info = new ImportInfo(ImportObjectTypes.File)
                {
                    FileNameFull = file.FullName,
                    FolderNameFull = file.DirectoryName,
                    DateCreated = file.CreationTime,
                    DateReceived = file.LastWriteTime
                };
                info.Children.Add(new WorkflowDocument(file.Name, file.FullName));
                if (includeRuleMatching)
                    account.Rulesflow.MatchRules(info, Progress, Ct);
                importedObjects.Add(new ImportedObject { Id = file.FullName });
                Progress?.Report(info);
                count++;
            }
            Progress?.Report(count + " file(s) found");
        }
    }
}
