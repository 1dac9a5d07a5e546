// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): a model root's dataset, one JSON file (dataset/dataset.json) of documents by role.
using System.Text.Json;
using CEClassifierBuilder;
using CESelectionListBuilder;

namespace CESelectionListModel
{
    public static class DatasetStore
    {
        public static string[] Roles { get; } = { "training", "test" };

        public static string Fingerprint(string text) => ModelJson.Hash(text);

        public static List<DatasetRecord> ReadAll(string root) => File.Exists(DatasetFile(root)) ? ModelJson.Read<List<DatasetRecord>>(DatasetFile(root)) : new List<DatasetRecord>();

        /// <summary>
        /// Adds the documents whose text the dataset does not hold yet, under the role and with the
        /// hash of the catalog they were checked against; the file is replaced in one step.
        /// </summary>
        public static BuilderImportResult ImportFromLocator(string root, byte[] catalogBytes, string textProfile, string role, IReadOnlyCollection<SelectionListModelImportDocument> documents, CancellationToken ct)
        {
            List<DatasetRecord> records = ReadAll(root);
            HashSet<string> known = records.Select(p => p.Fingerprint).ToHashSet();
            int before = records.Count;
            foreach (SelectionListModelImportDocument document in documents.Where(p => known.Add(Fingerprint(p.Text))))
            {
                ct.ThrowIfCancellationRequested();
                records.Add(new DatasetRecord(Fingerprint(document.Text), role, document.Label, document.GroupId, document.Source, document.Text, textProfile, ModelJson.Hash(catalogBytes)));
            }
            ct.ThrowIfCancellationRequested();
            string file = DatasetFile(root);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file + ".tmp", JsonSerializer.SerializeToUtf8Bytes(records, ModelJson.Options));
            File.Move(file + ".tmp", file, true);
            return new BuilderImportResult(records.Count - before, documents.Count - (records.Count - before));
        }

        private static string DatasetFile(string root) => Path.Combine(root, "dataset", "dataset.json");
    }
}
