/*
 * Reads a semicolon-separated golden-set CSV of labelled files, checks each row against a
 * selection-list catalog, and scores locator results against those labels. Load parses the text
 * with Parse and maps header names to column indexes. It collects every row error and throws once
 * with all of them, and only otherwise builds a SelectionListGoldenSet whose lookups Find uses to
 * pair a scanned file with its label. A caller wraps each label and locator result in a
 * SelectionListEvaluationRow, and Calculate turns those rows into accuracy, auto-match, macro F1,
 * subprocess and confusion figures.
 */
namespace VeltaRio.Settings.ExtractionTypes.SelectionList;

/// <summary>
/// Loads and validates the labelled evaluation set for ``SelectionList`` before any
/// metric is computed. This prevents evaluation drift from silently comparing against
/// missing or invalid labels.
/// </summary>
public sealed class SelectionListGoldenSet
{
    /// <summary>
    /// Keyed by RelativePath after NormalizePath, case-insensitively; rows with a blank path are
    /// left out, so they can only be reached by file name.
    /// </summary>
    private readonly Dictionary<string, SelectionListGoldenRow> _byPath;
    /// <summary>
    /// Groups every row, ignored ones included, by file name; Find uses a group only when it holds
    /// exactly one row.
    /// </summary>
    private readonly Dictionary<string, List<SelectionListGoldenRow>> _byFileName;

    /// <summary>
    /// ToDictionary throws on a repeated key, so this relies on Load having already rejected
    /// duplicate normalized paths; instances are only created by Load.
    /// </summary>
    private SelectionListGoldenSet(List<SelectionListGoldenRow> rows)
    {
        Rows = rows;
        _byPath = rows
            .Where(row => !string.IsNullOrWhiteSpace(row.RelativePath))
            .ToDictionary(row => NormalizePath(row.RelativePath!), StringComparer.OrdinalIgnoreCase);
        _byFileName = rows
            .GroupBy(row => row.FileName, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(group => group.Key, group => group.ToList(), StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Rows in file order, including those marked Ignore; Calculate drops ignored rows later.
    /// </summary>
    public IReadOnlyList<SelectionListGoldenRow> Rows { get; }

    /// <summary>
    /// A golden set whose expected keys are a classifier's labels: those given, or when there are
    /// none the keys the file holds.
    /// </summary>
    public static SelectionListGoldenSet LoadForClassifier(string path, IReadOnlyCollection<string> labels)
    {
        var records = Parse(File.ReadAllText(path, System.Text.Encoding.UTF8));
        // Index of the ExpectedProcessKey header in the first record, matched trimmed and
        // case-insensitively; -1 when the file has no records or no such header.
        var column = records.FirstOrDefault()?.FindIndex(header => header.Trim().Equals("ExpectedProcessKey", StringComparison.OrdinalIgnoreCase)) ?? -1;
        // With no labels given, the keys are the distinct non-empty values of that column across
        // data rows, compared ordinally, so "A" and "a" both stay. If the column is missing, keys
        // stays empty and Load then rejects the file for lacking the required column.
        var keys = labels.Count > 0
            ? labels.ToList()
            : records.Skip(1).Select(record => column >= 0 && column < record.Count ? record[column].Trim() : null).Where(key => !string.IsNullOrEmpty(key)).Distinct().ToList();
        // Each key becomes a process entry, so Load validates ExpectedProcessKey against exactly
        // these keys.
        return Load(path, new SelectionListCatalog { Processes = keys.Select(key => new SelectionListProcess { ProcessKey = key }).ToList() });
    }

    /// <summary>
    /// The golden set of a selection list model, whose expected keys are its catalog's processes.
    /// </summary>
    public static SelectionListGoldenSet LoadForModel(string path, SelectionListCatalog catalog) => Load(path, catalog);

    /// <summary>
    /// True when the CSV's header names the ExpectedProcessKey column, whose labels are process
    /// keys of a catalog.
    /// </summary>
    public static bool UsesNamedLabels(string path)
        => Parse(File.ReadAllText(path, System.Text.Encoding.UTF8)).FirstOrDefault()?.Any(header => header.Trim().Equals("ExpectedProcessKey", StringComparison.OrdinalIgnoreCase)) == true;

    public static SelectionListGoldenSet Load(string path, SelectionListCatalog catalog)
    {
        if (!File.Exists(path))
        {
            throw new FileNotFoundException("Selection list golden set was not found.", path);
        }

        // Parse itself throws InvalidDataException when the text ends inside a quoted field.
        var records = Parse(File.ReadAllText(path, System.Text.Encoding.UTF8));
        if (records.Count == 0)
        {
            throw new InvalidDataException("Golden set CSV is empty.");
        }

        // Header names are trimmed and matched case-insensitively; two headers differing only in
        // case or surrounding spaces make ToDictionary throw.
        var headers = records[0]
            .Select((value, index) => (Name: value.Trim(), Index: index))
            .ToDictionary(item => item.Name, item => item.Index, StringComparer.OrdinalIgnoreCase);
        // Only these two columns are mandatory; any other column read through Get yields an empty
        // string when absent.
        foreach (var required in new[] { "FileName", "ExpectedProcessKey" })
        {
            if (!headers.ContainsKey(required))
            {
                throw new InvalidDataException(
                    $"Golden set CSV is missing required column '{required}'.");
            }
        }

        // Both sets ignore case, so a label differing from the catalog only in case passes
        // validation.
        var knownProcessKeys = catalog.Processes
            .Select(process => process.ProcessKey)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        var knownRuleIds = catalog.Processes
            .SelectMany(process => process.ValuationRules)
            .Select(rule => rule.RuleId)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        var parsedRows = new List<SelectionListGoldenRow>();
        var errors = new List<string>();

        for (var index = 1; index < records.Count; index++)
        {
            var record = records[index];
            // Captures this iteration's record; a record with fewer fields than the header yields
            // empty strings for the missing columns instead of throwing.
            string Get(string header) =>
                headers.TryGetValue(header, out var columnIndex) && columnIndex < record.Count
                    ? record[columnIndex].Trim()
                    : string.Empty;

            // A blank line arrives from Parse as one empty field, so it is skipped without an
            // error.
            if (record.All(string.IsNullOrWhiteSpace))
            {
                continue;
            }

            var lineNumber = index + 1;
            var fileName = Get("FileName");
            var expectedProcess = Get("ExpectedProcessKey");
            // Only a value bool.TryParse accepts counts, such as "true" or "TRUE"; "1", "yes" or
            // an empty cell leave the row active.
            var ignore = bool.TryParse(Get("Ignore"), out var parsedIgnore) && parsedIgnore;
            // Ignored rows may leave FileName and ExpectedProcessKey blank, but any value they do
            // give is still checked against the catalog below.
            if (!ignore && string.IsNullOrWhiteSpace(fileName))
            {
                errors.Add($"Line {lineNumber}: FileName is required.");
            }

            if (!ignore && string.IsNullOrWhiteSpace(expectedProcess))
            {
                errors.Add($"Line {lineNumber}: ExpectedProcessKey is required.");
            }

            // The unmatched sentinel is accepted even though no catalog process carries it.
            if (!string.IsNullOrWhiteSpace(expectedProcess)
                && expectedProcess != "__SELECTIONLIST_UNMATCHED__"
                && !knownProcessKeys.Contains(expectedProcess))
            {
                errors.Add($"Line {lineNumber}: unknown ExpectedProcessKey '{expectedProcess}'.");
            }

            var expectedRule = Get("ExpectedValuationRuleId");
            if (!string.IsNullOrWhiteSpace(expectedRule) && !knownRuleIds.Contains(expectedRule))
            {
                errors.Add($"Line {lineNumber}: unknown ExpectedValuationRuleId '{expectedRule}'.");
            }

            // Stays null when the column is empty, which StatusCorrect treats as any status
            // passing.
            SelectionListDecisionStatus? expectedStatus = null;
            var rawStatus = Get("ExpectedDecisionStatus");
            if (!string.IsNullOrWhiteSpace(rawStatus))
            {
                if (Enum.TryParse<SelectionListDecisionStatus>(rawStatus, true, out var parsedStatus))
                {
                    expectedStatus = parsedStatus;
                }
                else
                {
                    errors.Add($"Line {lineNumber}: invalid ExpectedDecisionStatus '{rawStatus}'.");
                }
            }

            // Rows with errors are still added so the duplicate checks can report their lines too.
            // ExpectedSubprocessKeys splits on ';' and drops blanks, so "X; ;Y" gives X and Y;
            // because Parse also splits fields on ';', such a cell must be quoted.
            parsedRows.Add(new SelectionListGoldenRow
            {
                LineNumber = lineNumber,
                FileName = fileName,
                RelativePath = Get("RelativePath"),
                ExpectedProcessKey = expectedProcess,
                ExpectedValuationRuleId = expectedRule,
                ExpectedWorkProcessKey = Get("ExpectedWorkProcessKey"),
                ExpectedDecisionStatus = expectedStatus,
                Ignore = ignore,
                Comment = Get("Comment"),
                ExpectedSubprocessKeys = Get("ExpectedSubprocessKeys").Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            });
        }

        // Blank paths normalize to an empty key and are skipped, so any number of rows may omit
        // RelativePath. "docs\a.pdf" and "/docs/A.pdf" normalize to the same key and are reported
        // together.
        foreach (var duplicatePath in parsedRows
                     .GroupBy(row => NormalizePath(row.RelativePath!), StringComparer.OrdinalIgnoreCase)
                     .Where(group => !string.IsNullOrWhiteSpace(group.Key) && group.Count() > 1))
        {
            errors.Add($"RelativePath '{duplicatePath.Key}' occurs more than once (lines {string.Join(", ", duplicatePath.Select(row => row.LineNumber))}).");
        }

        // Repeated file names are allowed only when every row in the group has a RelativePath,
        // since Find can then reach each by path while the name lookup returns null.
        foreach (var duplicateFile in parsedRows
                     .GroupBy(row => row.FileName, StringComparer.OrdinalIgnoreCase)
                     .Where(group => group.Count() > 1))
        {
            if (duplicateFile.Any(row => string.IsNullOrWhiteSpace(row.RelativePath)))
            {
                errors.Add($"FileName '{duplicateFile.Key}' is ambiguous; every duplicate row must have RelativePath (lines {string.Join(", ", duplicateFile.Select(row => row.LineNumber))}).");
            }
        }

        if (errors.Count > 0)
        {
            throw new InvalidDataException(
                "Golden set CSV is invalid:" + Environment.NewLine +
                string.Join(Environment.NewLine, errors.Select(error => "- " + error)));
        }

        return new SelectionListGoldenSet(parsedRows);
    }

    /// <summary>
    /// Matches by project-relative path first, then file name. File-name-only matching
    /// is deliberately used only when the label is unique.
    /// </summary>
    public SelectionListGoldenRow? Find(string fileName, string? relativePath = null)
    {
        // A path that is given but not in the set falls through to the file-name lookup instead of
        // returning null.
        if (!string.IsNullOrWhiteSpace(relativePath)
            && _byPath.TryGetValue(NormalizePath(relativePath), out var byPath))
        {
            return byPath;
        }

        // A null name is looked up as empty; a name shared by two or more rows yields null rather
        // than a guess.
        return _byFileName.TryGetValue(fileName ?? string.Empty, out var rows) && rows.Count == 1
            ? rows[0]
            : null;
    }

    /// <summary>
    /// Turns backslashes into slashes, then trims whitespace and leading slashes: " \In\x.csv"
    /// becomes "In/x.csv". Case is left alone; the dictionaries ignore it.
    /// </summary>
    private static string NormalizePath(string value)
        => (value ?? string.Empty).Replace('\\', '/').Trim().TrimStart('/');

    /// <summary>
    /// Splits on ';' into records of raw, untrimmed fields. Double quotes enclose a field, two
    /// quotes inside one give a literal quote, and CR, LF or CRLF end a record.
    /// </summary>
    private static List<List<string>> Parse(string value)
    {
        var rows = new List<List<string>>();
        var row = new List<string>();
        var field = new System.Text.StringBuilder();
        var inQuotes = false;
        for (var index = 0; index < value.Length; index++)
        {
            var ch = value[index];
            if (inQuotes)
            {
                if (ch == '"' && index + 1 < value.Length && value[index + 1] == '"')
                {
                    field.Append('"');
                    index++;
                }
                else if (ch == '"')
                {
                    inQuotes = false;
                }
                else
                {
                    field.Append(ch);
                }

                continue;
            }

            // A quote opens quoting only at the start of a field; one later in an unquoted field
            // is kept as text, and characters after a closing quote join the same field.
            if (ch == '"' && field.Length == 0)
            {
                inQuotes = true;
            }
            else if (ch == ';')
            {
                row.Add(field.ToString());
                field.Clear();
            }
            else if (ch == '\n' || ch == '\r')
            {
                // CRLF is consumed as one break so it does not produce an extra empty record.
                if (ch == '\r' && index + 1 < value.Length && value[index + 1] == '\n')
                {
                    index++;
                }

                row.Add(field.ToString());
                field.Clear();
                rows.Add(row);
                row = [];
            }
            else
            {
                field.Append(ch);
            }
        }

        if (inQuotes)
        {
            throw new InvalidDataException("Golden set CSV ends inside a quoted field.");
        }

        // Flushes a last record that has no trailing newline; text ending in a newline adds
        // nothing here.
        if (field.Length > 0 || row.Count > 0)
        {
            row.Add(field.ToString());
            rows.Add(row);
        }

        return rows;
    }
}

/// <summary>
/// Judges one golden label against one locator result; each check passes outright when the golden
/// row leaves that field blank, and IsCorrect requires all three.
/// </summary>
public sealed class SelectionListEvaluationRow
{
    public required SelectionListGoldenRow Golden { get; init; }
    public required SelectionListLocatorResult Actual { get; init; }

    /// <summary>
    /// For the unmatched sentinel only the decision status matters; otherwise ProcessKey, falling
    /// back to SuggestedProcessKey, is compared case-insensitively whatever the status.
    /// </summary>
    public bool ProcessCorrect =>
        string.Equals(Golden.ExpectedProcessKey, "__SELECTIONLIST_UNMATCHED__", StringComparison.OrdinalIgnoreCase)
            ? Actual.DecisionStatus == SelectionListDecisionStatus.Unmatched
            : string.Equals(Golden.ExpectedProcessKey, Actual.ProcessKey ?? Actual.SuggestedProcessKey, StringComparison.OrdinalIgnoreCase);

    public bool ValuationCorrect =>
        string.IsNullOrWhiteSpace(Golden.ExpectedValuationRuleId)
        || string.Equals(Golden.ExpectedValuationRuleId, Actual.ValuationRuleId, StringComparison.OrdinalIgnoreCase);

    public bool StatusCorrect =>
        Golden.ExpectedDecisionStatus is null || Golden.ExpectedDecisionStatus == Actual.DecisionStatus;

    public bool IsCorrect =>
        ProcessCorrect && ValuationCorrect && StatusCorrect;
}

/// <summary>
/// Metrics used to decide whether the rule set is good enough for automatic use.
/// Macro F1 is intentionally over expected and predicted process labels, including unmatched cases,
/// so a majority class cannot make the gate look better than it is.
/// </summary>
public sealed class SelectionListEvaluationSummary
{
    public int Count { get; init; }
    public int ProcessCorrectCount { get; init; }
    public double ProcessAccuracy { get; init; }
    public int CorrectAutoMatchCount { get; init; }
    /// <summary>
    /// Divides correct auto matches by all counted rows, whereas AutoMatchPrecision divides them by
    /// auto matches only. With 10 rows, 4 auto matches and 3 of them correct: rate 0.3, precision
    /// 0.75, coverage 0.4.
    /// </summary>
    public double CorrectAutoMatchRate { get; init; }
    public int AutoMatchCount { get; init; }
    public double AutoMatchPrecision { get; init; }
    public double AutoMatchCoverage { get; init; }
    /// <summary>
    /// Computed exactly like ProcessAccuracy.
    /// </summary>
    public double TopOneAccuracy { get; init; }
    /// <summary>
    /// A row counts when its expected key is among the first three candidates, ignoring case.
    /// </summary>
    public double TopThreeAccuracy { get; init; }
    public double ValuationAccuracy { get; init; }
    public double MacroF1 { get; init; }
    public IReadOnlyList<SelectionListConfusionCell> ConfusionMatrix { get; init; } = [];
    /// <summary>
    /// Rows with an expected valuation rule, and rows with expected subprocesses (with those whose
    /// subprocesses were all found).
    /// </summary>
    public int ValuationCount { get; init; }
    public int SubprocessCount { get; init; }
    public int SubprocessCorrectCount { get; init; }
    public double SubprocessAccuracy { get; init; }

    public static SelectionListEvaluationSummary Calculate(IEnumerable<SelectionListEvaluationRow> values)
    {
        // Ignored rows are excluded from every figure, Count included.
        var rows = values.Where(row => !row.Golden.Ignore).ToList();
        var autoMatches = rows.Where(row => row.Actual.DecisionStatus == SelectionListDecisionStatus.AutoMatch).ToList();
        var valuationRows = rows.Where(row => !string.IsNullOrWhiteSpace(row.Golden.ExpectedValuationRuleId)).ToList();
        // Cells group by the exact, case-sensitive key pair and sort by count descending, then
        // ordinally by expected and actual key, so equal counts keep a fixed order.
        var confusion = rows
            .GroupBy(row => (
                Expected: row.Golden.ExpectedProcessKey,
                Actual: ActualKey(row.Actual)))
            .Select(group => new SelectionListConfusionCell(group.Key.Expected, group.Key.Actual, group.Count()))
            .OrderByDescending(cell => cell.Count)
            .ThenBy(cell => cell.ExpectedProcessKey, StringComparer.Ordinal)
            .ThenBy(cell => cell.ActualProcessKey, StringComparer.Ordinal)
            .ToList();
        // Labels are the union of expected and predicted keys, so a key that is only ever
        // predicted still enters the average with an F1 of 0.
        var labels = rows.Select(row => row.Golden.ExpectedProcessKey)
            .Concat(rows.Select(row => ActualKey(row.Actual)))
            .Where(label => !string.IsNullOrWhiteSpace(label))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToArray();
        // Rows A→A, A→B, B→B: for A tp=1, fp=0, fn=1 gives precision 1, recall 0.5, F1 0.667; for
        // B tp=1, fp=1, fn=0 gives the same 0.667; the macro F1 is 0.667. With no labels the
        // result is 0.
        var f1 = labels.Length == 0
            ? 0
            : labels.Average(label =>
            {
                var tp = rows.Count(row =>
                    StringEquals(row.Golden.ExpectedProcessKey, label)
                    && StringEquals(ActualKey(row.Actual), label));
                var fp = rows.Count(row =>
                    !StringEquals(row.Golden.ExpectedProcessKey, label)
                    && StringEquals(ActualKey(row.Actual), label));
                var fn = rows.Count(row =>
                    StringEquals(row.Golden.ExpectedProcessKey, label)
                    && !StringEquals(ActualKey(row.Actual), label));
                var precision = Ratio(tp, tp + fp);
                var recall = Ratio(tp, tp + fn);
                return precision + recall == 0 ? 0 : 2 * precision * recall / (precision + recall);
            });

        var subprocessRows = rows.Where(row => row.Golden.ExpectedSubprocessKeys.Count > 0).ToList();
        // SubprocessNames is split on the exact text "; ", so "X; Y" yields X and Y; every
        // expected key must appear, ignoring case.
        var subprocessCorrect = subprocessRows.Count(row => row.Golden.ExpectedSubprocessKeys.All(key => (row.Actual.SubprocessNames ?? "").Split("; ").Contains(key, StringComparer.OrdinalIgnoreCase)));
        return new SelectionListEvaluationSummary
        {
            ValuationCount = valuationRows.Count,
            SubprocessCount = subprocessRows.Count,
            SubprocessCorrectCount = subprocessCorrect,
            SubprocessAccuracy = Ratio(subprocessCorrect, subprocessRows.Count),
            Count = rows.Count,
            ProcessCorrectCount = rows.Count(row => row.ProcessCorrect),
            ProcessAccuracy = Ratio(rows.Count(row => row.ProcessCorrect), rows.Count),
            CorrectAutoMatchCount = autoMatches.Count(row => row.ProcessCorrect),
            CorrectAutoMatchRate = Ratio(autoMatches.Count(row => row.ProcessCorrect), rows.Count),
            AutoMatchCount = autoMatches.Count,
            AutoMatchPrecision = Ratio(autoMatches.Count(row => row.ProcessCorrect), autoMatches.Count),
            AutoMatchCoverage = Ratio(autoMatches.Count, rows.Count),
            TopOneAccuracy = Ratio(rows.Count(row => row.ProcessCorrect), rows.Count),
            TopThreeAccuracy = Ratio(
                rows.Count(row => row.Actual.TopCandidateProcessKeys.Take(3).Contains(
                    row.Golden.ExpectedProcessKey,
                    StringComparer.OrdinalIgnoreCase)),
                rows.Count),
            ValuationAccuracy = Ratio(
                valuationRows.Count(row => row.ValuationCorrect),
                valuationRows.Count),
            MacroF1 = f1,
            ConfusionMatrix = confusion
        };
    }

    /// <summary>
    /// A zero denominator gives 0, so an empty or fully ignored set reports zeros instead of NaN.
    /// </summary>
    private static double Ratio(int numerator, int denominator)
        => denominator == 0 ? 0 : (double)numerator / denominator;

    /// <summary>
    /// An Unmatched status always maps to the sentinel even when a key is present, and so does a
    /// result with neither key, so both count as unmatched predictions in F1 and the confusion
    /// matrix.
    /// </summary>
    private static string ActualKey(SelectionListLocatorResult actual)
        => actual.DecisionStatus == SelectionListDecisionStatus.Unmatched
            ? "__SELECTIONLIST_UNMATCHED__"
            : actual.ProcessKey ?? actual.SuggestedProcessKey ?? "__SELECTIONLIST_UNMATCHED__";

    private static bool StringEquals(string? left, string? right)
        => string.Equals(left, right, StringComparison.OrdinalIgnoreCase);
}

/// <summary>
/// How many counted rows had this expected key and this predicted key.
/// </summary>
public sealed record SelectionListConfusionCell(
    string ExpectedProcessKey,
    string ActualProcessKey,
    int Count);
