/*
 * Reads a records-retention selection list catalogue from a JSON file, validates it and returns it
 * in a snapshot together with the file's full path, lowercase SHA-256, last write time and length.
 * Load reads the bytes once, deserialises them and runs Validate. If there are any errors, it
 * throws one InvalidDataException that lists them all, so a snapshot only exists for a catalogue
 * that passed every check. Validate collects messages instead of stopping at the first: version,
 * required ids, case-insensitive uniqueness, cross references between processes, sources, actors
 * and signal groups, date and period formats, parent cycles and scoring thresholds.
 * ValidateAsLocatorResults turns any failure from Load into a single result message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// A records-retention selection list catalogue as read from its JSON file: the selection lists
    /// (sources), actors and processes, with the scoring and text normalisation the matcher uses.
    /// </summary>
    public sealed class SelectionListCatalog
    {
        public string SchemaVersion { get; set; }

        public string CatalogId { get; set; }

        public string CatalogVersion { get; set; }

        public List<SelectionListSource> Sources { get; set; } = new();

        public List<SelectionListActor> Actors { get; set; } = new();

        /// <summary>
        /// Only processes of these actors take part; empty means all.
        /// </summary>
        public List<string> ActiveActorIds { get; set; } = new();

        public List<SelectionListProcess> Processes { get; set; } = new();

        public SelectionListScoring Scoring { get; set; } = new();

        public SelectionListNormalization Normalization { get; set; } = new();
    }

    /// <summary>
    /// Pairs the parsed catalogue with facts about the file it came from; the diagnostics writer
    /// puts Sha256 beside every result row.
    /// </summary>
    public sealed class SelectionListCatalogSnapshot
    {
        public required SelectionListCatalog Catalog { get; init; }
        public required string Path { get; init; }
        public required string Sha256 { get; init; }
        public required DateTime LastWriteTimeUtc { get; init; }
        public required long Length { get; init; }
    }

    public static class SelectionListCatalogLoader
    {
        /// <summary>
        /// Property names match case-insensitively, so camelCase JSON keys fill the PascalCase
        /// properties; comments and trailing commas are accepted in the file.
        /// </summary>
        private static readonly JsonSerializerOptions JsonOptions = new()
        {
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true
        };

        public static SelectionListCatalogSnapshot Load(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                throw new InvalidDataException("Selection list catalog path is empty.");
            var info = new FileInfo(path);
            if (!info.Exists)
                throw new FileNotFoundException("Selection list catalog was not found.", path);
            // The bytes are read once and used both for deserialising and for the hash, so Sha256
            // describes exactly the content that was parsed.
            var bytes = File.ReadAllBytes(info.FullName);
            SelectionListCatalog catalog;
            try
            {
                // A JSON literal null deserialises to null and is reported as an empty catalogue.
                catalog = JsonSerializer.Deserialize<SelectionListCatalog>(bytes, JsonOptions) ??
                          throw new InvalidDataException("Selection list catalog is empty.");
            }
            catch (JsonException ex)
            {
                // JSON syntax and type errors are rethrown with their line and byte position,
                // keeping the original as the inner exception, so content problems all surface as
                // InvalidDataException.
                throw new InvalidDataException(
                    $"Selection list catalog contains invalid JSON at line {ex.LineNumber}, byte {ex.BytePositionInLine}: {ex.Message}",
                    ex);
            }
            // All validation messages go into one exception, each on its own line and prefixed
            // with a dash.
            var errors = Validate(catalog);
            if (errors.Count > 0)
                throw new InvalidDataException("Selection list catalog is invalid:" + Environment.NewLine +
                                                string.Join(Environment.NewLine, errors.Select(error => "- " + error)));
            // Sha256 is 64 lowercase hex characters.
            return new SelectionListCatalogSnapshot
            {
                Catalog = catalog,
                Path = info.FullName,
                Sha256 = Convert.ToHexString(global::System.Security.Cryptography.SHA256.HashData(bytes)).ToLowerInvariant(),
                LastWriteTimeUtc = info.LastWriteTimeUtc,
                Length = info.Length
            };
        }

        /// <summary>
        /// Returns an empty list when the catalogue is valid, otherwise one message per problem; a
        /// null catalogue yields a single message. Id comparisons throughout are ordinal and
        /// case-insensitive, so 'P1' and 'p1' count as the same key.
        /// </summary>
        public static global::System.Collections.Generic.List<string> Validate(SelectionListCatalog catalog)
        {
            var errors = new global::System.Collections.Generic.List<string>();
            if (catalog == null)
                return ["Catalog is null."];

            // Only the part before the first dot is compared: '1', '1.4' and '1.0.2' pass, while
            // '2.0' and '10.1' fail. A missing version becomes an empty string and fails.
            if ((catalog.SchemaVersion ?? string.Empty).Split('.')[0] != "1")
                errors.Add("Unsupported schemaVersion '" + catalog.SchemaVersion + "'; supported major version is 1.");
            if (string.IsNullOrWhiteSpace(catalog.CatalogId))
                errors.Add("catalogId is required.");
            if (string.IsNullOrWhiteSpace(catalog.CatalogVersion))
                errors.Add("catalogVersion is required.");
            if (catalog.Processes.Count == 0)
                errors.Add("At least one process is required.");
            // Blank ids are reported here as required. They are also left out of the lookup sets
            // below, so anything that refers to a blank id is reported as unknown as well.
            ValidateUnique(catalog.Sources, source => source.SourceId, "sourceId", errors);
            ValidateUnique(catalog.Actors, actor => actor.ActorId, "actorId", errors);
            ValidateUnique(catalog.Processes, process => process.ProcessKey, "processKey", errors);

            var sourceIds = catalog.Sources.Select(source => source.SourceId).Where(id => !string.IsNullOrWhiteSpace(id))
                .ToHashSet(StringComparer.OrdinalIgnoreCase);
            var actorIds = catalog.Actors.Select(actor => actor.ActorId).Where(id => !string.IsNullOrWhiteSpace(id))
                .ToHashSet(StringComparer.OrdinalIgnoreCase);
            var processKeys = catalog.Processes.Select(process => process.ProcessKey).Where(id => !string.IsNullOrWhiteSpace(id))
                .ToHashSet(StringComparer.OrdinalIgnoreCase);
            // Rule ids are collected across all processes, so a ruleId must be unique in the whole
            // catalogue, not only within its process.
            var ruleIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (var source in catalog.Sources)
            {
                ValidateDateRange(source.EffectiveFrom, source.EffectiveTo, $"Source '{source.SourceId}'", errors);
                // An optional source hash must be exactly 64 hex digits of either case; the 100 ms
                // timeout bounds the regex match.
                if (!string.IsNullOrWhiteSpace(source.Sha256) &&
                    !System.Text.RegularExpressions.Regex.IsMatch(source.Sha256, "^[a-fA-F0-9]{64}$",
                        System.Text.RegularExpressions.RegexOptions.CultureInvariant,
                        TimeSpan.FromMilliseconds(100)))
                    errors.Add($"Source '{source.SourceId}' has invalid SHA-256 '{source.Sha256}'.");
            }

            foreach (var actorId in catalog.ActiveActorIds)
                if (!actorIds.Contains(actorId))
                    errors.Add("activeActorIds references unknown actor '" + actorId + "'.");

            foreach (var process in catalog.Processes)
            {
                // Blank process keys are shown as '<empty>' in messages.
                var processLabel = string.IsNullOrWhiteSpace(process.ProcessKey) ? "<empty>" : process.ProcessKey;
                // A blank or missing SelectionListId is never in sourceIds, so it is reported as
                // an unknown source.
                if (!sourceIds.Contains(process.SelectionListId))
                    errors.Add($"Process '{processLabel}' references unknown selection list source '{process.SelectionListId}'.");
                // The parent key is optional; when it is given, it must match a declared process.
                if (!string.IsNullOrWhiteSpace(process.ParentProcessKey) && !processKeys.Contains(process.ParentProcessKey))
                    errors.Add($"Process '{processLabel}' references unknown parent '{process.ParentProcessKey}'.");
                // Actors named on the process itself and in its include and exclude lists are all
                // checked against the declared actors.
                foreach (var actorId in process.ActorIds.Concat(process.Applicability.IncludedActorIds)
                             .Concat(process.Applicability.ExcludedActorIds))
                    if (!actorIds.Contains(actorId))
                        errors.Add($"Process '{processLabel}' references unknown actor '{actorId}'.");
                // Source references from the official section and from every valuation rule must
                // name declared sources.
                foreach (var reference in process.Official.SourceReferences.Concat(process.ValuationRules.SelectMany(rule => rule.SourceReferences)))
                    if (!sourceIds.Contains(reference.SourceId))
                        errors.Add($"Process '{processLabel}' references unknown source '{reference.SourceId}'.");
                foreach (var confused in process.Enrichment.ConfusedWith)
                    if (!processKeys.Contains(confused.ProcessKey))
                        errors.Add($"Process '{processLabel}' confusedWith references unknown process '{confused.ProcessKey}'.");
                // A new id set is made for each process and shared by its positive and negative
                // signals. A signalId may therefore repeat across processes, but not within or
                // between the two lists of one process.
                var signalIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                ValidateSignals(process, process.Enrichment.PositiveSignals, false, signalIds, errors);
                ValidateSignals(process, process.Enrichment.NegativeSignals, true, signalIds, errors);
                // The groups a process may reference are the groups of its positive signals plus
                // three built-in names. Groups of negative signals are not added, so a condition
                // naming only a negative signal's group is reported as unknown.
                var groups = process.Enrichment.PositiveSignals.Select(signal => signal.Group).Where(group => !string.IsNullOrWhiteSpace(group))
                    .Append("official-title").Append("official-example").Append("document-type").ToHashSet(StringComparer.OrdinalIgnoreCase);
                // Required groups and the all, any and none condition groups of every rule are
                // checked against that set.
                foreach (var group in process.Enrichment.RequiredSignalGroups
                             .Concat(process.ValuationRules.SelectMany(rule => rule.Conditions.AllSignalGroups))
                             .Concat(process.ValuationRules.SelectMany(rule => rule.Conditions.AnySignalGroups))
                             .Concat(process.ValuationRules.SelectMany(rule => rule.Conditions.NoneSignalGroups)))
                    if (!groups.Contains(group))
                        errors.Add($"Process '{processLabel}' references unknown signal group '{group}'.");
                ValidateDateRange(process.Applicability.EffectiveFrom, process.Applicability.EffectiveTo,
                    $"Process '{processLabel}' applicability", errors);
                foreach (var rule in process.ValuationRules)
                {
                    if (string.IsNullOrWhiteSpace(rule.RuleId))
                        errors.Add($"Process '{processLabel}' has a valuation rule without ruleId.");
                    else if (!ruleIds.Add(rule.RuleId))
                        errors.Add("Duplicate valuation ruleId '" + rule.RuleId + "'.");
                    // The action is compared case-sensitively: only exactly 'Preserve' or
                    // 'Destroy' pass, and a null action fails.
                    if (rule.Action is not ("Preserve" or "Destroy"))
                        errors.Add($"Valuation rule '{rule.RuleId}' has unsupported action '{rule.Action}'.");
                    // An optional ISO-8601 duration made of years, months, days and a time part,
                    // where the lookahead demands a digit after 'P' or 'PT'. 'P7Y', 'P1Y6M' and
                    // 'PT12H' pass; 'P', 'PT' and week forms such as 'P2W' fail.
                    if (!string.IsNullOrWhiteSpace(rule.Period) &&
                        !System.Text.RegularExpressions.Regex.IsMatch(rule.Period,
                            @"^P(?=\d|T\d)(?:\d+Y)?(?:\d+M)?(?:\d+D)?(?:T(?:\d+H)?(?:\d+M)?(?:\d+S)?)?$",
                            System.Text.RegularExpressions.RegexOptions.CultureInvariant,
                            TimeSpan.FromMilliseconds(100)))
                        errors.Add($"Valuation rule '{rule.RuleId}' has invalid ISO-8601 period '{rule.Period}'.");
                }
            }

            // Runs after the per-process checks, so it also walks keys that may already have been
            // reported as missing or duplicate.
            DetectHierarchyCycles(catalog.Processes, errors);
            ValidateThresholds(catalog.Scoring, errors);
            return errors;
        }

        /// <summary>
        /// Adapts Load for callers that expect ValidateResult lists. The list is empty when the
        /// file loads and validates; otherwise it holds one entry with the exception message
        /// prefixed 'SelectionListLocator: '. The loaded snapshot is discarded.
        /// </summary>
        public static global::System.Collections.Generic.List<CECommon.Interfaces.ValidateResult> ValidateAsLocatorResults(string path)
        {
            try
            {
                Load(path);
                return [];
            }
            catch (Exception ex)
            {
                return [new CECommon.Interfaces.ValidateResult("SelectionListLocator: " + ex.Message)];
            }
        }

        private static void ValidateSignals(SelectionListProcess process, IEnumerable<SelectionListSignal> signals, bool negative,
            HashSet<string> ids, global::System.Collections.Generic.List<string> errors)
        {
            // These are the allowed match modes and channels; both are compared case-insensitively
            // below.
            global::System.Collections.Generic.IEnumerable<string> matches = ["exactPhrase", "tokenSet", "regex"];
            global::System.Collections.Generic.IEnumerable<string> channels = ["filename", "path", "metadata", "page1", "page2", "page3", "remaining"];
            foreach (var signal in signals)
            {
                var prefix = negative ? "negative" : "positive";
                if (string.IsNullOrWhiteSpace(signal.SignalId))
                    errors.Add($"Process '{process.ProcessKey}' has a {prefix} signal without signalId.");
                else if (!ids.Add(signal.SignalId))
                    errors.Add($"Process '{process.ProcessKey}' has duplicate signalId '{signal.SignalId}'.");
                if (string.IsNullOrWhiteSpace(signal.Value))
                    errors.Add("Signal '" + signal.SignalId + "' has an empty value.");
                // A weight must be finite and zero or more; zero is allowed.
                if (signal.Weight < 0 || double.IsNaN(signal.Weight) || double.IsInfinity(signal.Weight))
                    errors.Add($"Signal '{signal.SignalId}' has invalid weight '{signal.Weight}'.");
                if (!matches.Contains(signal.MatchMode, StringComparer.OrdinalIgnoreCase))
                    errors.Add($"Signal '{signal.SignalId}' has unsupported matchMode '{signal.MatchMode}'.");
                foreach (var channel in signal.Channels)
                    if (!channels.Contains(channel, StringComparer.OrdinalIgnoreCase))
                        errors.Add($"Signal '{signal.SignalId}' references unsupported channel '{channel}'.");
                // Regex values are compiled here only to turn syntax errors into messages; the
                // instance is discarded.
                if (string.Equals(signal.MatchMode, "regex", StringComparison.OrdinalIgnoreCase))
                    try
                    {
                        _ = new global::System.Text.RegularExpressions.Regex(signal.Value ?? string.Empty,
                            global::System.Text.RegularExpressions.RegexOptions.IgnoreCase | global::System.Text.RegularExpressions.RegexOptions.CultureInvariant,
                            TimeSpan.FromMilliseconds(250));
                    }
                    catch (Exception ex) { errors.Add("Signal '" + signal.SignalId + "' has invalid regex: " + ex.Message); }
            }
        }

        /// <summary>
        /// Each bound is optional, but a bound that is given must parse as yyyy-MM-dd. Because that
        /// format is fixed-width and zero-padded, an ordinal string comparison orders dates
        /// correctly, e.g. '2020-01-31' sorts before '2020-02-01'. The order check runs only when
        /// both bounds are present and valid.
        /// </summary>
        private static void ValidateDateRange(string fromValue, string toValue, string label, global::System.Collections.Generic.List<string> errors)
        {
            var validFrom = string.IsNullOrWhiteSpace(fromValue) ||
                global::System.DateTime.TryParseExact(fromValue, "yyyy-MM-dd", null, global::System.Globalization.DateTimeStyles.None, out _);
            var validTo = string.IsNullOrWhiteSpace(toValue) ||
                global::System.DateTime.TryParseExact(toValue, "yyyy-MM-dd", null, global::System.Globalization.DateTimeStyles.None, out _);
            if (!validFrom) errors.Add(label + " has invalid effectiveFrom '" + fromValue + "'.");
            if (!validTo) errors.Add(label + " has invalid effectiveTo '" + toValue + "'.");
            if (validFrom && validTo && !string.IsNullOrWhiteSpace(fromValue) &&
                !string.IsNullOrWhiteSpace(toValue) &&
                global::System.String.CompareOrdinal(fromValue, toValue) > 0)
                errors.Add(label + " effectiveFrom cannot be after effectiveTo.");
        }

        /// <summary>
        /// The auto-match threshold, review threshold and margin must each lie in 0..1, and review
        /// must not exceed auto-match: review 0.9 with auto-match 0.8 is rejected.
        /// </summary>
        private static void ValidateThresholds(SelectionListScoring scoring, global::System.Collections.Generic.List<string> errors)
        {
            if (scoring.AutoMatchThreshold is < 0 or > 1) errors.Add("autoMatchThreshold must be between 0 and 1.");
            if (scoring.ReviewThreshold is < 0 or > 1) errors.Add("reviewThreshold must be between 0 and 1.");
            if (scoring.ReviewThreshold > scoring.AutoMatchThreshold) errors.Add("reviewThreshold cannot exceed autoMatchThreshold.");
            if (scoring.MinimumMargin is < 0 or > 1) errors.Add("minimumMargin must be between 0 and 1.");
            if (scoring.MinimumDistinctSignals < 1) errors.Add("minimumDistinctSignals must be at least 1.");
            if (scoring.ScoreNormalization <= 0) errors.Add("scoreNormalization must be greater than 0.");
        }

        /// <summary>
        /// Builds a key-to-parent map, keeping the first process when keys repeat, then walks
        /// upward from every key. A walk stops at a blank parent or one with no entry, and reports
        /// a cycle when a key repeats. For A-&gt;B-&gt;A, starting at A reports at A and starting
        /// at B reports at B, so each key on or leading into a cycle adds its own message.
        /// </summary>
        private static void DetectHierarchyCycles(IEnumerable<SelectionListProcess> processes, global::System.Collections.Generic.List<string> errors)
        {
            var parents = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var process in processes.Where(process => !string.IsNullOrWhiteSpace(process.ProcessKey)))
                parents.TryAdd(process.ProcessKey, process.ParentProcessKey);
            foreach (var start in parents.Keys)
            {
                var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                var current = start;
                while (!string.IsNullOrWhiteSpace(current) && parents.TryGetValue(current, out var parent))
                {
                    if (!seen.Add(current))
                    {
                        errors.Add("Process hierarchy contains a cycle at '" + current + "'.");
                        break;
                    }
                    current = parent;
                }
            }
        }

        /// <summary>
        /// Whitespace-only ids count as missing, and duplicates are found ignoring case.
        /// </summary>
        private static void ValidateUnique<T>(IEnumerable<T> values, Func<T, string> selector, string label,
            global::System.Collections.Generic.List<string> errors)
        {
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var value in values)
            {
                var id = selector(value);
                if (string.IsNullOrWhiteSpace(id)) errors.Add(label + " is required.");
                else if (!seen.Add(id)) errors.Add($"Duplicate {label} '{id}'.");
            }
        }
    }
}
