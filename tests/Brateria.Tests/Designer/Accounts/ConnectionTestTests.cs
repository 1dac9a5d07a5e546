/*
 * Runs the file system connector against temp folders to check which files an import run picks up
 * and how a rulesflow routes them. Found files are caught through the progress callback as
 * ImportInfo objects, and taken files are added to the ImportedObject list that is passed in. The
 * rule test registers its rule settings in the static ProfilesCollection.RuleProfiles and empties
 * that list before and after, which is why the class is in the Configuration collection.
 */
using CECommon;
using CECommon.Settings;
using CECommon.Structures;
using CEImport.BaseConnectors;
using CEImport.Settings;
using Xunit;

namespace Brateria.Tests.Designer.Accounts
{
    [Collection("Configuration")]
    public class ConnectionTestTests
    {
        [Fact]
        public void FileSystemTestListsTheFilesOfTheFolder()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            // Only c.pdf and d.PDF are expected: b.txt and a.pdf.imp fail the pattern, d.PDF still
            // matches it in upper case, and a.pdf is passed by because its .imp file exists and
            // PreventImpFile is set.
            foreach (string name in new[] { "a.pdf", "a.pdf.imp", "b.txt", "sub/c.pdf", "sub/d.PDF" })
                File.WriteAllText(Path.Combine(folder, name), name);
            var account = new BaseAccountSettings { AccountType = AccountTypes.File, HostName = folder, FileNamePattern = @"\.pdf$", ImportRecursive = true, PreventImpFile = true };
            var found = new List<ImportInfo>();
            var imported = new List<ImportedObject>();

            new FileSystemConnector(new CEClassBuilder.Importer(null, true), true, new ConsoleProgress<object>(p => { if (p is ImportInfo info) found.Add(info); }), CancellationToken.None)
                .Import(account, false, folder, imported);

            Assert.Equal(new[] { "c.pdf", "d.PDF" }, found.Select(p => p.FileName).OrderBy(p => p));
            Assert.All(found, p => Assert.Equal(Path.Combine(folder, "sub"), p.FolderName));
            Assert.Equal(2, imported.Count);

            // A second test run passes by the files already taken.
            new FileSystemConnector(new CEClassBuilder.Importer(null, true), true, new ConsoleProgress<object>(p => { if (p is ImportInfo info) found.Add(info); }), CancellationToken.None)
                .Import(account, false, folder, imported);
            // found keeps the entries from the first run, so a count still at 2 means the second
            // run reported nothing new.
            Assert.Equal(2, found.Count);
        }

        [Fact]
        public void RuleMatchingWalksTheRulesflowToAWorkflow()
        {
            // Creates a rule with one file pattern and registers it in RuleProfiles under the Id
            // that the container refers to through ActivitySettingsId. It returns a rule condition
            // whose first endpoint is the Y branch and whose second is the N branch.
            ActivityContainer Condition(string name, RulePatternTypes type, string matchObject)
            {
                var rule = new RuleSettings { Id = Guid.NewGuid(), Name = name };
                rule.Pattern.Patterns.Add(new RulePattern(Applications.File) { PatternTypeString = type.ToString(), MatchObject = matchObject });
                ProfilesCollection.RuleProfiles.Add(rule);
                return new ActivityContainer { Name = name, ActivityType = ActivityTypes.RuleCondition, ActivitySettingsId = rule.Id, EndPoints = { new WorkflowEndPoint { Description = "Y" }, new WorkflowEndPoint { Description = "N" } } };
            }
            ProfilesCollection.RuleProfiles = new List<SettingsProfile>();
            ActivityContainer pdf = Condition("PDF", RulePatternTypes.FileExtension, "^pdf$"), invoice = Condition("Invoice", RulePatternTypes.FileName, "^invoice"),
                invoices = new ActivityContainer { Name = "Invoices", ActivityType = ActivityTypes.Workflow }, others = new ActivityContainer { Name = "Others", ActivityType = ActivityTypes.Workflow };
            // Start -> PDF: Y -> Invoice, N -> nowhere; Invoice: Y -> Invoices, N -> Others.
            var account = new BaseAccountSettings { AccountType = AccountTypes.File, HostName = Directory.CreateTempSubdirectory().FullName };
            account.Rulesflow.Activities[0].EndPoints.Add(new WorkflowEndPoint { TargetId = pdf.Id });
            account.Rulesflow.Activities.AddRange(new[] { pdf, invoice, invoices, others });
            pdf.EndPoints[0].TargetId = invoice.Id;
            invoice.EndPoints[0].TargetId = invoices.Id;
            invoice.EndPoints[1].TargetId = others.Id;
            foreach (string name in new[] { "invoice_1.pdf", "scan.pdf", "note.txt" })
                File.WriteAllText(Path.Combine(account.HostName, name), name);
            var found = new List<ImportInfo>();

            new FileSystemConnector(new CEClassBuilder.Importer(null, true), true, new ConsoleProgress<object>(p => { if (p is ImportInfo info) found.Add(info); }), CancellationToken.None)
                .Import(ObjectCopier.Clone(account), true, account.HostName, new List<ImportedObject>());
            // The list is emptied again so that later tests in the collection don't see these
            // rules.
            ProfilesCollection.RuleProfiles = new List<SettingsProfile>();

            // RulesString lists only the conditions passed with Y. scan.pdf passes PDF but fails
            // Invoice, so it shows PDF and lands in Others. note.txt fails PDF, whose N branch
            // leads nowhere, so it has no rules and no container.
            Assert.Equal(new[] { "invoice_1.pdf: PDF; Invoice > Invoices", "note.txt:  > ", "scan.pdf: PDF > Others" },
                found.Select(p => p.FileName + ": " + p.RulesString + " > " + (p.MatchedContainer as ActivityContainer)?.Name).OrderBy(p => p));
        }

        [Fact]
        public void MissingFolderFailsTheTest()
        {
            // A random GUID under the temp path names a folder that does not exist.
            var account = new BaseAccountSettings { HostName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) };

            Assert.Throws<DirectoryNotFoundException>(() => new FileSystemConnector(new CEClassBuilder.Importer(null, true), true, null, CancellationToken.None)
                .Import(account, false, "", new List<ImportedObject>()));
        }
    }
}
