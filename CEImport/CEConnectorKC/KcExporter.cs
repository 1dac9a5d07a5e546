using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CECommon.Structures;
using CEConnectorKC.Settings;
using Kofax.Capture.Runtime;

namespace CEConnectorKC
{
    /// <summary>
    /// The connector to Kofax Capture: logs on to a runtime session and reads its batch classes,
    /// document classes, folder classes and form types, with their index fields, as the content
    /// types a Kofax Capture export maps fields to.
    /// </summary>
    public class KcExporter : CEExportConnector
    {
        private readonly IProgress<ProgressMessage> progress;
        private readonly int processId;
        private readonly CancellationToken ct;
        private RuntimeSession session;

        public KcExporter(IProgress<ProgressMessage> progress, int processId, CancellationToken ct)
        {
            this.progress = progress;
            this.processId = processId;
            this.ct = ct;
        }

        public List<CEContentType> BatchClassesCached { get; private set; }

        public List<CEContentType> DocumentClassesCached { get; private set; }

        public List<CEContentType> FolderClassesCached { get; private set; }

        public List<CEContentType> FormTypesCached { get; private set; }

        /// <summary>
        /// Logs on (with an empty user name as the Windows user) and reads the classes. Returns
        /// the logon profile that worked; null when the logon failed, which is reported.
        /// </summary>
        public AuthenticationSettings LoginToRuntimeSession(string userName, string password)
        {
            try
            {
                session = RuntimeSession.Login(userName, password);
            }
            catch (Exception ex)
            {
                progress?.Report(new ProgressMessage("Kofax Capture logon failed: " + ex.Message, processId, ProgressTypes.Error));
                return null;
            }
            BatchClassesCached = new List<CEContentType>();
            DocumentClassesCached = new List<CEContentType>();
            FolderClassesCached = new List<CEContentType>();
            FormTypesCached = new List<CEContentType>();
            foreach (BatchClass batchClass in session.BatchClasses)
            {
                ct.ThrowIfCancellationRequested();
                CEContentType batch = ContentType(batchClass.Name, batchClass.IndexFields, null);
                BatchClassesCached.Add(batch);
                foreach (DocumentClass documentClass in batchClass.DocumentClasses)
                {
                    CEContentType document = ContentType(documentClass.Name, documentClass.IndexFields, batch);
                    DocumentClassesCached.Add(document);
                    FormTypesCached.AddRange(documentClass.FormTypes.Select(p => ContentType(p, new List<string>(), document)));
                }
                FolderClassesCached.AddRange(batchClass.FolderClasses.Select(p => ContentType(p.Name, p.IndexFields, batch)));
            }
            bool windowsUser = string.IsNullOrEmpty(userName);
            return new AuthenticationSettings
            {
                Id = Guid.NewGuid(),
                Name = windowsUser ? "Windows user" : userName,
                AuthenticationType = windowsUser ? AuthenticationTypes.Basic : AuthenticationTypes.KCPasswordBased,
                UserName = userName,
                PassWord = password
            };
        }

        /// <summary>
        /// The priority Kofax Capture gives batches of the batch class.
        /// </summary>
        public int GetPriority(string batchClassName)
        {
            return session.BatchClasses.First(p => p.Name.Equals(batchClassName, StringComparison.OrdinalIgnoreCase)).Priority;
        }

        public override void Dispose()
        {
            session?.Logout();
            session = null;
        }

        private static CEContentType ContentType(string name, List<string> indexFields, CEContentType parent)
        {
            return new CEContentType { Name = name, Parent = parent, FieldLinks = indexFields.Select(p => new FieldLink(p, "")).ToList(), AvailableFields = indexFields.ToList() };
        }
    }
}
