using System;
using System.Collections.Generic;
using System.Threading;
using CEClassBuilder;
using CECommon.Structures;
using CEImport.Settings;

namespace CEImport.BaseConnectors
{
    /// <summary>
    /// Takes objects from an account's source for the importer. In a test it lists what it finds
    /// (ImportInfo, through progress) instead of importing it.
    /// </summary>
    public abstract class BaseConnector
    {
        protected BaseConnector(Importer importer, bool isTest, IProgress<object> progress, CancellationToken ct)
        {
            Importer = importer;
            IsTest = isTest;
            Progress = progress;
            Ct = ct;
        }

        protected Importer Importer { get; }

        protected bool IsTest { get; }

        protected IProgress<object> Progress { get; }

        protected CancellationToken Ct { get; }

        /// <summary>
        /// Takes (in a test: lists) the objects of the account that are not among the imported
        /// ones.
        /// </summary>
        public abstract void Import(BaseAccountSettings account, bool includeRuleMatching, string workingFolder, List<ImportedObject> importedObjects);

        /// <summary>
        /// Closes the connection to the source, if the connector holds one.
        /// </summary>
        public virtual void Disconnect()
        {
        }
    }
}
