// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): a test run's plain counts, exported as a ZIP with keyed hashes of the documents instead of their names.
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using VeltaRio.Settings.ExtractionTypes.RegionTypes.ModeSpecific;

namespace CESelectionListModel
{
    public sealed class SelectionListModelDiagnostics
    {
        private readonly string root;
        private readonly Dictionary<string, object> counts;
        private readonly List<string> documents = new List<string>();

        public SelectionListModelDiagnostics(ModelSnapshot model, string root, int selected, int filtered, PredictionMethod method, string textProfile)
        {
            this.root = root;
            counts = new Dictionary<string, object> { ["modelManifestHash"] = model.ManifestHash, ["selected"] = selected, ["filtered"] = filtered, ["predictionMethod"] = method.ToString(), ["textProfile"] = textProfile };
        }

        public int Count => documents.Count;

        public void Add(string file, object result) => documents.Add((string.IsNullOrWhiteSpace(root) ? Path.GetFileName(file) : Path.GetRelativePath(root, file)).Replace('\\', '/'));

        public void Complete() => counts["completedUtc"] = DateTime.UtcNow;

        public void WriteZip(string path, byte[] key, CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();
            counts["processed"] = Count;
            counts["documents"] = documents.Select(p => Convert.ToHexString(HMACSHA256.HashData(key, Encoding.UTF8.GetBytes(p))).ToLowerInvariant()).ToList();
            using ZipArchive zip = new ZipArchive(new FileStream(path, FileMode.Create), ZipArchiveMode.Create);
            using Stream entry = zip.CreateEntry("diagnostics.json").Open();
            JsonSerializer.Serialize(entry, counts, ModelJson.Options);
        }

        /// <summary>
        /// This machine's diagnostics key (under LocalApplicationData), made at first use.
        /// </summary>
        public static byte[] LoadLocalKey()
        {
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SelectionListModel", "diagnostics.key");
            if (!File.Exists(file))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllBytes(file, RandomNumberGenerator.GetBytes(32));
            }
            return File.ReadAllBytes(file);
        }
    }
}
