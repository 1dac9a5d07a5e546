using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace CEClassifierBuilder
{
    /// <summary>
    /// A classifier workspace folder: catalog.json (the labels), the training dataset
    /// data/dataset.jsonl (a document a line: label, text, source, group, text profile, hash) with
    /// data/incoming/&lt;import&gt;/designer-import.json for each import, and the model versions
    /// models/&lt;version&gt;/model.onnx (trained outside, by the user) with their labels.json;
    /// models/active.txt names the active version.
    /// </summary>
    public static class BuilderWorkspace
    {
        public static JsonSerializerOptions Json { get; } = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, PropertyNamingPolicy = JsonNamingPolicy.CamelCase };

        public static IEnumerable<BuilderModelVersion> Versions(string folder)
        {
            string models = Path.Combine(folder, "models");
            if (!Directory.Exists(models))
                return Enumerable.Empty<BuilderModelVersion>();
            string active = ActiveVersion(folder);
            return Directory.GetDirectories(models).Select(p => Path.GetFileName(p)).OrderBy(p => p, StringComparer.Ordinal).Select(p => new BuilderModelVersion(p, p == active)).ToList();
        }

        public static BuilderModel Load(string folder)
        {
            string catalog = Path.Combine(folder, "catalog.json");
            return File.Exists(catalog) ? JsonSerializer.Deserialize<BuilderModel>(File.ReadAllText(catalog), Json) : new BuilderModel();
        }

        /// <summary>
        /// Adds the documents whose text the dataset does not hold yet (labels of the catalog
        /// only; with initialLabels the catalog is written with them first).
        /// </summary>
        public static BuilderImportResult ImportBatch(string folder, ClassifierTrainingImport[] batch, string[] initialLabels, CancellationToken ct)
        {
            Directory.CreateDirectory(Path.Combine(folder, "data"));
            if (initialLabels != null)
                File.WriteAllText(Path.Combine(folder, "catalog.json"), JsonSerializer.Serialize(new BuilderModel { CatalogLabels = initialLabels.ToList() }, Json));
            List<string> labels = Load(folder).CatalogLabels;
            string dataset = Path.Combine(folder, "data", "dataset.jsonl");
            HashSet<string> known = File.Exists(dataset) ? File.ReadLines(dataset).Select(p => JsonSerializer.Deserialize<ClassifierImportMetadata>(p, Json).Hash).ToHashSet() : new HashSet<string>();
            List<ClassifierImportMetadata> added = new List<ClassifierImportMetadata>();
            foreach (ClassifierTrainingImport document in batch)
            {
                ct.ThrowIfCancellationRequested();
                if (!labels.Contains(document.Label))
                    throw new InvalidDataException("Label '" + document.Label + "' is not in the catalog of the workspace.");
                string hash = Hash(document.Text);
                if (!known.Add(hash))
                    continue;
                added.Add(new ClassifierImportMetadata { Hash = hash, GroupId = document.GroupId, Label = document.Label, Source = document.Source, TextProfile = document.TextProfile });
                File.AppendAllLines(dataset, new[] { JsonSerializer.Serialize(new { document.Label, document.Text, document.Source, document.GroupId, document.TextProfile, Hash = hash }, Json) });
            }
            if (added.Any())
            {
                string incoming = Path.Combine(folder, "data", "incoming", DateTime.UtcNow.ToString("yyyyMMddTHHmmssfff") + "-" + Guid.NewGuid().ToString("N")[..8]);
                Directory.CreateDirectory(incoming);
                File.WriteAllText(Path.Combine(incoming, "designer-import.json"), JsonSerializer.Serialize(added, Json));
            }
            return new BuilderImportResult(added.Count, batch.Length - added.Count);
        }

        /// <summary>
        /// The version a locator reads: "active" stands for the active version.
        /// </summary>
        public static string ModelFile(string folder, string version)
        {
            return Path.Combine(folder, "models", string.IsNullOrWhiteSpace(version) || version == "active" ? ActiveVersion(folder) : version, "model.onnx");
        }

        /// <summary>
        /// The labels of a model version (its labels.json, else the catalog's).
        /// </summary>
        public static List<string> Labels(string folder, string version)
        {
            string file = Path.Combine(Path.GetDirectoryName(ModelFile(folder, version)), "labels.json");
            return File.Exists(file) ? JsonSerializer.Deserialize<List<string>>(File.ReadAllText(file), Json) : Load(folder).CatalogLabels;
        }

        public static string Hash(string text)
        {
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text ?? ""))).ToLowerInvariant();
        }

        private static string ActiveVersion(string folder)
        {
            string active = Path.Combine(folder, "models", "active.txt");
            return File.Exists(active) ? File.ReadAllText(active).Trim() : "";
        }
    }
}
