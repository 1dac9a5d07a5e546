/*
 * Tests the CSV preview of a local database and the substitution list of a local database field's
 * view model. Each test instance gets its own temp folder, which Dispose deletes with everything
 * in it.
 */
using System.Data;
using CECommonUI;
using SolveRia;
using VeltaRio.Settings.Databases;
using VeltaRio.Settings.ExtractionTypes;
using Xunit;

namespace Brateria.Tests.Designer.Datasets
{
    public class LocalDatabaseTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory("localdb").FullName;

        public void Dispose() => Directory.Delete(folder, true);

        [Fact]
        public void CsvFileLoadsItsPreviewRowsAndColumnNames()
        {
            string file = Path.Combine(folder, "customers.csv");
            // The header "Name " has a trailing space and the third data line is empty; the
            // asserts show the caption is trimmed and the empty line gives no preview row.
            File.WriteAllLines(file, new[] { "Number,Name ,City", "4711,Acme,Berlin", "", "5050,Brix,Oslo" });
            var database = new LocalDatabase { Name = "Customers", ConnectionString = file, Delimiter = "," };

            DataTable preview = database.LoadDatabasePreview();

            Assert.Equal(new[] { "Number", "Name", "City" }, database.DataListPreviewCaptions);
            Assert.Equal(new[] { "4711|Acme|Berlin", "5050|Brix|Oslo" }, preview.Rows.Cast<DataRow>().Select(p => string.Join("|", p.ItemArray)));
        }

        [Fact]
        public void SubstitutionGroupWithoutSeparatorIsRefusedAndKeepsTheStoredList()
        {
            // Sets a no-op popup handler only if none is set yet, so the refusal below can report
            // without a UI.
            MessageHandler.SendPopupError ??= (title, text) => { };
            var field = new LocalDatabaseField();
            var vm = new LocalDatabaseFieldViewModel(field, null);
            vm.Substitutions = "[0|O] [1|I]";

            // "[ab]" has no "|" separator, so the whole new value is refused and the earlier
            // "[0|O] [1|I]" is kept.
            vm.Substitutions = "[ab] [c|d|e]";

            Assert.Equal("[0|O] [1|I]", vm.Substitutions);
        }
    }
}
