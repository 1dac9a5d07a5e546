/*
 * Writes the results of one selection list locator run to new files, as semicolon-separated CSV,
 * JSON lines or both, depending on the output mode. Write materialises the results once and builds
 * each file's text in memory from the results plus the catalogue snapshot's id, version and hash.
 * Each file is written to a temporary '.partial' name and then moved into place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    public static class SelectionListDiagnostics
    {
        /// <summary>
        /// Indentation must stay off, because each record has to serialise to a single line for the
        /// JSON lines format.
        /// </summary>
        private static readonly JsonSerializerOptions JsonOptions = new() { WriteIndented = false };

        /// <summary>
        /// Each call writes new files, never appends; returns the CSV (else JSON lines) file's path. The UTC time plus a new Guid in the name
        /// keeps parallel runs for the same locator apart.
        /// </summary>
        public static string Write(string directory, SelectionListDiagnosticOutputMode mode, Guid locatorId,
            SelectionListCatalogSnapshot catalog, IEnumerable<SelectionListLocatorResult> values)
        {
            // Off writes nothing and returns null, so callers must handle a null path.
            if (mode == SelectionListDiagnosticOutputMode.Off) return null;
            Directory.CreateDirectory(directory);
            // The timestamp has millisecond precision and ends in Z; both Guids are formatted
            // without hyphens.
            var prefix = $"selectionlist-{DateTime.UtcNow:yyyyMMddTHHmmssfffZ}-{locatorId:N}-{Guid.NewGuid():N}";
            // The rows are materialised once because Both mode enumerates them twice.
            var rows = values.ToList();
            if (mode is SelectionListDiagnosticOutputMode.Csv or SelectionListDiagnosticOutputMode.Both)
                WriteAtomic(Path.Combine(directory, prefix + ".csv"), BuildCsv(catalog, rows));
            if (mode is SelectionListDiagnosticOutputMode.Jsonl or SelectionListDiagnosticOutputMode.Both)
                WriteAtomic(Path.Combine(directory, prefix + ".jsonl"), BuildJsonLines(catalog, locatorId, rows));
            // In Both mode the CSV path is the one returned.
            return Path.Combine(directory, prefix + (mode == SelectionListDiagnosticOutputMode.Jsonl ? ".jsonl" : ".csv"));
        }

        private static string BuildCsv(SelectionListCatalogSnapshot catalog, IEnumerable<SelectionListLocatorResult> results)
        {
            var builder = new StringBuilder();
            builder.AppendLine("CatalogId;CatalogVersion;CatalogSha256;ConfigurationSha256;FileName;OriginalPath;DecisionStatus;ProcessKey;SuggestedProcessKey;ValuationRuleId;ValuationStatus;Confidence;ScoreMargin;ElapsedMilliseconds;TopCandidateProcessKeys");
            // Numbers use the invariant culture, so the decimal separator is always '.'.
            // Confidence and margin keep up to four decimals and elapsed time keeps three; text
            // fields are quoted, and the top candidate keys are joined with '|' inside one quoted
            // field.
            foreach (var result in results)
                builder.AppendLine(string.Join(";", [Quote(catalog.Catalog.CatalogId), Quote(catalog.Catalog.CatalogVersion), Quote(catalog.Sha256),
                    Quote(result.ConfigurationHash), Quote(result.FileName), Quote(result.OriginalPath), Quote(result.DecisionStatus.ToString()),
                    Quote(result.ProcessKey), Quote(result.SuggestedProcessKey), Quote(result.ValuationRuleId), Quote(result.ValuationStatus.ToString()),
                    result.Confidence.ToString("0.####", System.Globalization.CultureInfo.InvariantCulture),
                    result.ScoreMargin.ToString("0.####", System.Globalization.CultureInfo.InvariantCulture),
                    result.ElapsedMilliseconds.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture),
                    Quote(string.Join("|", result.TopCandidateProcessKeys))]));
            return builder.ToString();
        }

        private static string BuildJsonLines(SelectionListCatalogSnapshot catalog, Guid locatorId,
            IEnumerable<SelectionListLocatorResult> results)
        {
            var builder = new StringBuilder();
            foreach (var result in results)
            {
                // timestampUtc is taken for each record while the file is built, not when the
                // result was produced.
                var record = new
                {
                    timestampUtc = DateTime.UtcNow,
                    locatorId,
                    catalogId = catalog.Catalog.CatalogId,
                    catalogVersion = catalog.Catalog.CatalogVersion,
                    catalogSha256 = catalog.Sha256,
                    configurationSha256 = result.ConfigurationHash,
                    result.FileName,
                    result.OriginalPath,
                    decisionStatus = result.DecisionStatus.ToString(),
                    result.ProcessKey,
                    result.SuggestedProcessKey,
                    result.ValuationRuleId,
                    valuationStatus = result.ValuationStatus.ToString(),
                    result.Confidence,
                    result.ScoreMargin,
                    result.ElapsedMilliseconds,
                    candidates = result.Candidates.Select(candidate => new
                    {
                        candidate.Process.ProcessKey,
                        candidate.Score,
                        candidate.RawScore,
                        evidences = candidate.Evidence.Select(evidence => new { evidence.SignalId, evidence.Channel, evidence.Group, evidence.Negative, evidence.Contribution })
                    })
                };
                builder.AppendLine(JsonSerializer.Serialize(record, JsonOptions));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Wraps the value in double quotes and doubles any embedded quotes; null becomes an empty
        /// quoted field.
        /// </summary>
        private static string Quote(string value) => "\"" + (value ?? string.Empty).Replace("\"", "\"\"") + "\"";

        /// <summary>
        /// The file appears under its final name only after its content is fully written, in UTF-8
        /// without a BOM. File.Move without overwrite throws if the target exists, which the unique
        /// prefix avoids.
        /// </summary>
        private static void WriteAtomic(string path, string contents)
        {
            var tempPath = path + ".partial";
            File.WriteAllText(tempPath, contents, new UTF8Encoding(false));
            File.Move(tempPath, path);
        }
    }
}
