// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): a plain percentage split of a golden set CSV's rows into GoldenSet.training.csv and GoldenSet.test.csv.
using System.Text;
using VeltaRio.Settings.ExtractionTypes.SelectionList;

namespace CESelectionListModel
{
    public static class SelectionListGoldenSplit
    {
        /// <summary>
        /// A row of the CSV: its file name, relative path and line.
        /// </summary>
        public sealed record Document(string FileName, string RelativePath, string Line);

        public sealed record Plan(string Header, List<Document> Training, List<Document> Test, string Summary)
        {
            public void Write(string folder, CancellationToken ct)
            {
                Directory.CreateDirectory(folder);
                foreach (var (role, rows) in new[] { ("training", Training), ("test", Test) })
                {
                    ct.ThrowIfCancellationRequested();
                    File.WriteAllLines(Path.Combine(folder, "GoldenSet." + role + ".csv"), rows.Select(p => p.Line).Prepend(Header), Encoding.UTF8);
                }
                File.WriteAllText(Path.Combine(folder, "report.txt"), Summary);
            }
        }

        /// <summary>
        /// Reads the text of a row's document among the files (by relative path under root, else
        /// by name); null when none is selected.
        /// </summary>
        public static Func<Document, string> DocumentReader(List<string> files, string root, Func<string, string> readText)
        {
            return document =>
            {
                string file = files.FirstOrDefault(p => string.IsNullOrWhiteSpace(document.RelativePath) || string.IsNullOrWhiteSpace(root)
                    ? string.Equals(Path.GetFileName(p), document.FileName, StringComparison.OrdinalIgnoreCase)
                    : string.Equals(Path.GetRelativePath(root, p).Replace('\\', '/'), document.RelativePath.Replace('\\', '/').TrimStart('/'), StringComparison.OrdinalIgnoreCase));
                return file == null ? null : readText(file);
            };
        }

        /// <summary>
        /// Checks the labels against the catalog when one is given, then puts trainingPercent of
        /// the rows into training and the rest into test. With contentReader, rows of the same text
        /// stay in one part. The order is that of the hashes, so a file always splits the same way.
        /// </summary>
        public static Plan Create(string path, int trainingPercent, CancellationToken ct, Func<Document, string> contentReader, SelectionListCatalog catalog)
        {
            if (catalog != null)
                SelectionListGoldenSet.Load(path, catalog);
            string[] lines = File.ReadAllLines(path, Encoding.UTF8);
            if (lines.Length == 0)
                throw new InvalidDataException("Golden set CSV is empty.");
            List<string> header = lines[0].Split(';').Select(p => p.Trim().Trim('"')).ToList();
            string Field(string[] fields, string name)
            {
                int index = header.FindIndex(p => p.Equals(name, StringComparison.OrdinalIgnoreCase));
                return index >= 0 && index < fields.Length ? fields[index].Trim().Trim('"') : "";
            }
            List<Document> documents = lines.Skip(1).Where(p => p.Any(c => c != ';' && !char.IsWhiteSpace(c))).Select(p => new Document(Field(p.Split(';'), "FileName"), Field(p.Split(';'), "RelativePath"), p)).ToList();
            var groups = documents.GroupBy(p => { ct.ThrowIfCancellationRequested(); return ModelJson.Hash(contentReader?.Invoke(p) ?? p.Line); }).OrderBy(p => p.Key, StringComparer.Ordinal).ToList();
            int target = (int)Math.Round(documents.Count * trainingPercent / 100.0);
            List<Document> training = new List<Document>(), test = new List<Document>();
            foreach (var group in groups)
                (training.Count < target ? training : test).AddRange(group);
            return new Plan(lines[0], training, test, $"{documents.Count} rows: {training.Count} training, {test.Count} test ({trainingPercent}% training)."
                + (contentReader == null ? "" : $" {documents.Count - groups.Count} rows share their text with another row and stay in its part."));
        }
    }
}
