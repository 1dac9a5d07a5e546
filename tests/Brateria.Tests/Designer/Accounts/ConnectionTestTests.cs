using CECommon.Structures;
using CEImport.BaseConnectors;
using CEImport.Settings;
using Xunit;

namespace Brateria.Tests.Designer.Accounts
{
    public class ConnectionTestTests
    {
        [Fact]
        public void FileSystemTestListsTheFilesOfTheFolder()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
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
            Assert.Equal(2, found.Count);
        }

        [Fact]
        public void MissingFolderFailsTheTest()
        {
            var account = new BaseAccountSettings { HostName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) };

            Assert.Throws<DirectoryNotFoundException>(() => new FileSystemConnector(new CEClassBuilder.Importer(null, true), true, null, CancellationToken.None)
                .Import(account, false, "", new List<ImportedObject>()));
        }
    }
}
