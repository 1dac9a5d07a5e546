using System.Data;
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
            File.WriteAllLines(file, new[] { "Number,Name ,City", "4711,Acme,Berlin", "", "5050,Brix,Oslo" });
            var database = new LocalDatabase { Name = "Customers", ConnectionString = file, Delimiter = "," };

            DataTable preview = database.LoadDatabasePreview();

            Assert.Equal(new[] { "Number", "Name", "City" }, database.DataListPreviewCaptions);
            Assert.Equal(new[] { "4711|Acme|Berlin", "5050|Brix|Oslo" }, preview.Rows.Cast<DataRow>().Select(p => string.Join("|", p.ItemArray)));
        }
    }
}
