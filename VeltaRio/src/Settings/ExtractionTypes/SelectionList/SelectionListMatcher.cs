/*
 * Matches a document against a catalog of processes and picks the best one. The constructor does
 * the expensive work once. It keeps only the processes that apply to the catalog's active actors,
 * counts in how many of them each token occurs, and compiles each process's signals with IDF
 * weights. It also builds a token-to-process index. Match uses that index to score only the
 * processes the document's tokens (or a regex signal) can reach. It then ranks them, decides
 * Matched, Review or Unmatched from the catalog thresholds, and resolves a valuation rule only for
 * a Matched best candidate.
 */
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace VeltaRio.Settings.ExtractionTypes.SelectionList;

/// <summary>Deterministic, bounded matcher of documents against selection-list processes.</summary>
public sealed class SelectionListMatcher
{
    /// <summary>
    /// Replaces each run of characters that are neither letters nor decimal digits with one space.
    /// The 250 ms timeout makes a pathological input throw RegexMatchTimeoutException instead of
    /// hanging.
    /// </summary>
    private static readonly Regex NonWordRegex = new("[^\\p{L}\\p{Nd}]+", RegexOptions.Compiled | RegexOptions.CultureInvariant, TimeSpan.FromMilliseconds(250));
    private static readonly Regex WhiteSpaceRegex = new("\\s+", RegexOptions.Compiled | RegexOptions.CultureInvariant, TimeSpan.FromMilliseconds(250));
    private readonly SelectionListCatalog _catalog;
    private readonly HashSet<string> _stopWords;
    private readonly CompiledProcess[] _processes;
    /// <summary>
    /// Maps a normalized token to the positions in _processes of every process with a signal
    /// containing it. Match unions these sets to find candidates.
    /// </summary>
    private readonly Dictionary<string, HashSet<int>> _candidateIndex = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Processes with any regex signal, positive or negative. Tokens cannot predict what a regex
    /// matches, so Match always scores these.
    /// </summary>
    private readonly HashSet<int> _regexProcesses = [];

    public SelectionListMatcher(SelectionListCatalog catalog)
    {
        _catalog = catalog ?? throw new ArgumentNullException(nameof(catalog));
        // Must be filled before Compile runs on the next lines, because NormalizeForMatch reads
        // _stopWords. Stop words pass only through Normalize, not through synonyms.
        _stopWords = catalog.Normalization.StopWords.Select(Normalize).Where(value => !string.IsNullOrWhiteSpace(value)).ToHashSet(StringComparer.OrdinalIgnoreCase);
        var activeProcesses = catalog.Processes.Where(IsApplicableToActiveActors).ToList();
        // Frequencies count only the active processes, so IDF is relative to the processes that
        // can actually be matched.
        var tokenDocumentFrequency = BuildDocumentFrequencies(activeProcesses);
        // Each compiled process's Index equals its array position, which is what _candidateIndex
        // and _regexProcesses store.
        _processes = activeProcesses.Select((process, index) => Compile(process, index, tokenDocumentFrequency, activeProcesses.Count)).ToArray();
        foreach (var process in _processes)
        {
            foreach (var signal in process.Positive.Concat(process.Negative))
            {
                if (signal.Regex is not null) _regexProcesses.Add(process.Index);
                // Single-character tokens are not indexed. A process whose only tokens are one
                // character long becomes a candidate only through other tokens or a regex signal.
                foreach (var token in signal.Tokens.Where(token => token.Length > 1))
                {
                    if (!_candidateIndex.TryGetValue(token, out var processIndexes))
                        _candidateIndex[token] = processIndexes = [];
                    processIndexes.Add(process.Index);
                }
            }
        }
    }

    public SelectionListMatchResult Match(SelectionListDocument document, int topN = 5)
    {
        // Filename, path and metadata are added as channels of their own and overwrite any
        // document channel with the same name.
        var channels = NormalizeChannels(document);
        var candidateProcessIndexes = new HashSet<int>(_regexProcesses);
        foreach (var channel in channels.Values)
            foreach (var token in channel.TokenCounts.Keys)
                if (_candidateIndex.TryGetValue(token, out var processIndexes))
                    candidateProcessIndexes.UnionWith(processIndexes);
        var candidates = new List<SelectionListCandidate>();
        foreach (var index in candidateProcessIndexes)
        {
            // Document-level filters (selection list, actor, date) run here, after candidate
            // lookup, because they depend on the document and not on the catalog alone.
            if (!IsApplicableToDocument(_processes[index].Process, document)) continue;
            var candidate = Score(_processes[index], channels);
            // Candidates whose negative signals equal or outweigh their positive ones are dropped.
            if (candidate.RawScore > 0) candidates.Add(candidate);
        }
        // Ties on score fall back to more distinct positive signals, then to ordinal process key,
        // so the ranking is deterministic. A topN below 1 still keeps one candidate.
        var top = candidates.OrderByDescending(candidate => candidate.Score).ThenByDescending(candidate => candidate.DistinctPositiveSignals).ThenBy(candidate => candidate.Process.ProcessKey, StringComparer.Ordinal).Take(Math.Max(1, topN)).ToList();
        if (top.Count == 0) return new SelectionListMatchResult { DecisionStatus = SelectionListDecisionStatus.Unmatched, ValuationStatus = SelectionListValuationStatus.NotConfigured };
        var best = top[0];
        // The runner-up's raw score is used, or 0 when there is only one candidate, which yields a
        // margin of 1.
        var second = top.Count > 1 ? top[1].RawScore : 0;
        // Relative lead of the best raw score, for example best 6 and second 4 give (6 - 4) / 6 ≈
        // 0.33.
        var normalizedMargin = best.RawScore <= 0 ? 0 : (best.RawScore - second) / best.RawScore;
        // Every required group must appear among the groups of matched positive signals. An empty
        // requirement list passes.
        var requiredSignalVisible = best.Process.Enrichment.RequiredSignalGroups.All(best.MatchedGroups.Contains);
        // Matched needs all four tests. Otherwise a score at or above ReviewThreshold gives
        // Review, and anything lower gives Unmatched.
        var decision = best.Score >= _catalog.Scoring.AutoMatchThreshold && normalizedMargin >= _catalog.Scoring.MinimumMargin && best.DistinctPositiveSignals >= _catalog.Scoring.MinimumDistinctSignals && requiredSignalVisible
            ? SelectionListDecisionStatus.Matched
            : best.Score >= _catalog.Scoring.ReviewThreshold ? SelectionListDecisionStatus.Review : SelectionListDecisionStatus.Unmatched;
        // Valuation rules are evaluated only for a Matched decision. Review and Unmatched report
        // InsufficientEvidence with no rule.
        var (valuationStatus, rule) = decision == SelectionListDecisionStatus.Matched ? ResolveValuation(best, channels) : (SelectionListValuationStatus.InsufficientEvidence, null);
        return new SelectionListMatchResult
        {
            DecisionStatus = decision,
            ValuationStatus = valuationStatus,
            BestCandidate = best,
            ValuationRule = rule,
            ScoreMargin = Math.Max(0, normalizedMargin),
            Candidates = top
        };
    }

    /// <summary>
    /// Folds compatibility characters (NFKC) and lowercases with the nl-NL culture. It then turns
    /// punctuation runs into single spaces and trims, so "Aanvraag-Formulier  (nr. 7)" becomes
    /// "aanvraag formulier nr 7". Null or blank input gives an empty string.
    /// </summary>
    public static string Normalize(string? value)
    {
        if (string.IsNullOrWhiteSpace(value)) return string.Empty;
        var normalized = value.Normalize(NormalizationForm.FormKC).ToLower(CultureInfo.GetCultureInfo("nl-NL"));
        normalized = NonWordRegex.Replace(normalized, " ");
        return WhiteSpaceRegex.Replace(normalized, " ").Trim();
    }

    /// <summary>
    /// Sums one contribution per signal per channel where it matches, as weight × channel weight ×
    /// IDF × repetition weight, with negatives subtracted. For example, weight 1.5, channel weight
    /// 2, IDF 1.4 and 3 matches give 1.5 × 2 × 1.4 × 2 = 8.4.
    /// </summary>
    private SelectionListCandidate Score(CompiledProcess process, IReadOnlyDictionary<string, NormalizedChannel> channels)
    {
        double raw = 0;
        var evidence = new List<SelectionListEvidence>();
        var positiveIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var groups = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        void ScoreSignals(IEnumerable<CompiledSignal> signals, bool negative)
        {
            foreach (var signal in signals)
            {
                foreach (var (channelName, channel) in channels)
                {
                    // A signal with no channel list is checked against every channel.
                    if (signal.Channels.Count > 0 && !signal.Channels.Contains(channelName)) continue;
                    var matches = CountMatches(signal, channel);
                    if (matches == 0) continue;
                    var channelWeight = GetChannelWeight(channelName);
                    // One match gives 1, two give 2, and three or four are also capped at 2, so
                    // repetition can at most double a contribution.
                    var repetitionWeight = 1 + Math.Min(Math.Log2(matches), 1);
                    var contribution = signal.Weight * channelWeight * signal.Idf * repetitionWeight;
                    if (negative) contribution = -contribution;
                    raw += contribution;
                    // Negative hits are kept as evidence, but only positive hits count toward
                    // distinct signals and matched groups.
                    evidence.Add(new SelectionListEvidence { SignalId = signal.SignalId, Channel = channelName, Group = signal.Group, Negative = negative, Contribution = contribution });
                    if (!negative)
                    {
                        positiveIds.Add(signal.SignalId);
                        if (!string.IsNullOrWhiteSpace(signal.Group)) groups.Add(signal.Group);
                    }
                }
            }
        }

        ScoreSignals(process.Positive, false);
        ScoreSignals(process.Negative, true);
        // Maps a positive raw score into the range 0 to 1. With ScoreNormalization 4, a raw 8.4
        // gives 8.4 / 12.4 ≈ 0.68, and a raw score of zero or less gives 0.
        var normalized = raw <= 0 ? 0 : raw / (raw + _catalog.Scoring.ScoreNormalization);
        return new SelectionListCandidate
        {
            Process = process.Process,
            RawScore = raw,
            Score = Math.Clamp(normalized, 0, 1),
            DistinctPositiveSignals = positiveIds.Count,
            MatchedGroups = groups,
            Evidence = evidence.OrderByDescending(item => Math.Abs(item.Contribution)).ToList()
        };
    }

    /// <summary>
    /// Returns 0 to 4 matches, since more cannot change the capped repetition weight.
    /// </summary>
    private static int CountMatches(CompiledSignal signal, NormalizedChannel channel)
    {
        // The regex runs on the normalized channel text (lowercased, punctuation removed), not on
        // the original document text.
        if (signal.Regex is not null) return Math.Min(4, signal.Regex.Matches(channel.Text).Count);
        // MatchMode was lowercased with hyphens removed, so "tokenSet" and "token-set" both land
        // here. Every token must occur, and the count is the rarest token's count.
        if (signal.MatchMode == "tokenset")
        {
            if (signal.Tokens.Count == 0 || signal.Tokens.Any(token => !channel.TokenCounts.ContainsKey(token))) return 0;
            return Math.Min(4, signal.Tokens.Min(token => channel.TokenCounts[token]));
        }
        // The space padding makes exact phrases match only on whole-token boundaries. The search
        // advances past each hit, so overlapping occurrences are not counted.
        var needle = " " + signal.NormalizedValue + " ";
        var haystack = " " + channel.Text + " ";
        var count = 0;
        var index = 0;
        while (count < 4 && (index = haystack.IndexOf(needle, index, StringComparison.Ordinal)) >= 0)
        {
            count++;
            index += needle.Length;
        }
        return count;
    }

    /// <summary>
    /// Keeps rules whose group conditions hold and ranks them by how often their selection criteria
    /// occur in the document. Ties are broken by priority. Two or more rules left at the top
    /// priority give Ambiguous.
    /// </summary>
    private (SelectionListValuationStatus Status, SelectionListValuationRule? Rule) ResolveValuation(SelectionListCandidate candidate, IReadOnlyDictionary<string, NormalizedChannel> channels)
    {
        var rules = candidate.Process.ValuationRules;
        if (rules.Count == 0) return (SelectionListValuationStatus.NotConfigured, null);
        var conditionMatches = rules.Where(rule => ConditionsMatch(rule.Conditions, candidate.MatchedGroups)).ToList();
        if (conditionMatches.Count == 0) return (SelectionListValuationStatus.InsufficientEvidence, null);
        var scoredRules = conditionMatches.Select(rule => new
        {
            Rule = rule,
            CriteriaMatches = CountSelectionCriteria(rule.SelectionCriteria, channels, candidate.Process.Official.Title, candidate.Process.ValuationRules.Count > 1)
        }).ToList();
        var strongestCriteria = scoredRules.Max(item => item.CriteriaMatches);
        // For example, criteria counts 3, 3 and 1 keep the two rules with 3. If every count is 0,
        // only rules with no criteria stay eligible, and rules whose criteria all missed are
        // dropped.
        var eligible = (strongestCriteria > 0 ? scoredRules.Where(item => item.CriteriaMatches == strongestCriteria).Select(item => item.Rule) : scoredRules.Where(item => item.Rule.SelectionCriteria.Count == 0).Select(item => item.Rule)).ToList();
        if (eligible.Count == 0) return (SelectionListValuationStatus.InsufficientEvidence, null);
        var highestPriority = eligible.Max(rule => rule.Priority);
        var strongest = eligible.Where(rule => rule.Priority == highestPriority).ToList();
        return strongest.Count == 1 ? (SelectionListValuationStatus.Resolved, strongest[0]) : (SelectionListValuationStatus.Ambiguous, null);
    }

    private string NormalizeSelectionCriterion(string? value) => NormalizeForMatch(value);

    /// <summary>
    /// Counts whole-phrase occurrences of every criterion in every channel into one total, capped
    /// at 100. The same text appearing in two channels counts twice.
    /// </summary>
    private int CountSelectionCriteria(IEnumerable<string> criteria, IReadOnlyDictionary<string, NormalizedChannel> channels, string? processTitle, bool ignoreProcessTitleFallback)
    {
        var count = 0;
        var normalizedTitle = NormalizeSelectionCriterion(processTitle);
        foreach (var criterion in criteria)
        {
            var normalized = NormalizeSelectionCriterion(criterion);
            if (string.IsNullOrWhiteSpace(normalized) || ignoreProcessTitleFallback && string.Equals(normalized, normalizedTitle, StringComparison.Ordinal)) continue;
            var needle = " " + normalized + " ";
            foreach (var normalizedDocument in channels.Values)
            {
                var haystack = " " + normalizedDocument.Text + " ";
                var index = 0;
                while (count < 100 && (index = haystack.IndexOf(needle, index, StringComparison.Ordinal)) >= 0)
                {
                    count++;
                    index += needle.Length;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Null or empty conditions always pass. Otherwise all "All" groups must be matched, at least
    /// one "Any" group must be matched when that list is non-empty, and no "None" group may be
    /// matched.
    /// </summary>
    private static bool ConditionsMatch(SelectionListValuationConditions? conditions, HashSet<string> groups)
    {
        if (conditions is null || conditions.IsEmpty) return true;
        return conditions.AllSignalGroups.All(groups.Contains)
            && (conditions.AnySignalGroups.Count == 0 || conditions.AnySignalGroups.Any(groups.Contains))
            && conditions.NoneSignalGroups.All(group => !groups.Contains(group));
    }

    private Dictionary<string, NormalizedChannel> NormalizeChannels(SelectionListDocument document)
    {
        var merged = new Dictionary<string, string>(document.Channels, StringComparer.OrdinalIgnoreCase);
        merged["filename"] = document.FileName ?? string.Empty;
        merged["path"] = document.OriginalPath ?? string.Empty;
        merged["metadata"] = document.Metadata ?? string.Empty;
        var result = new Dictionary<string, NormalizedChannel>(StringComparer.OrdinalIgnoreCase);
        foreach (var (channel, value) in merged)
        {
            var normalized = NormalizeForMatch(value);
            result[channel] = new NormalizedChannel(normalized);
        }
        return result;
    }

    /// <summary>
    /// Channels missing from ChannelWeights weigh 1.
    /// </summary>
    private double GetChannelWeight(string channel) => _catalog.Scoring.ChannelWeights.TryGetValue(channel, out var weight) ? weight : 1;

    /// <summary>
    /// With no active actors configured, every process applies. An excluded actor that is active
    /// removes the process. Otherwise the combined included list must be empty or share an actor
    /// with the active set.
    /// </summary>
    private bool IsApplicableToActiveActors(SelectionListProcess process)
    {
        if (_catalog.ActiveActorIds.Count == 0) return true;
        var activeActorIds = _catalog.ActiveActorIds.ToHashSet(StringComparer.OrdinalIgnoreCase);
        if (process.Applicability.ExcludedActorIds.Any(activeActorIds.Contains)) return false;
        var includedActorIds = process.ActorIds.Concat(process.Applicability.IncludedActorIds).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        return includedActorIds.Count == 0 || includedActorIds.Any(activeActorIds.Contains);
    }

    /// <summary>
    /// A blank SelectionListId or ActorId on the document skips that filter. Dates compare by day
    /// with inclusive bounds, and an effective bound that is missing or fails to parse imposes no
    /// limit.
    /// </summary>
    private static bool IsApplicableToDocument(SelectionListProcess process, SelectionListDocument document)
    {
        if (!string.IsNullOrWhiteSpace(document.SelectionListId) && !string.Equals(process.SelectionListId, document.SelectionListId, StringComparison.OrdinalIgnoreCase)) return false;
        if (!string.IsNullOrWhiteSpace(document.ActorId))
        {
            if (process.Applicability.ExcludedActorIds.Contains(document.ActorId, StringComparer.OrdinalIgnoreCase)) return false;
            var includedActorIds = process.ActorIds.Concat(process.Applicability.IncludedActorIds).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            if (includedActorIds.Count > 0 && !includedActorIds.Contains(document.ActorId, StringComparer.OrdinalIgnoreCase)) return false;
        }
        if (document.DocumentDate is { } date)
        {
            if (DateTime.TryParse(process.Applicability.EffectiveFrom, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out var from) && date.Date < from.Date) return false;
            if (DateTime.TryParse(process.Applicability.EffectiveTo, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out var to) && date.Date > to.Date) return false;
        }
        return true;
    }

    /// <summary>
    /// Extends the enrichment's positive signals with signals derived from the official title
    /// (weight 1.5), examples (1), document-type hints (1.2), valuation criteria (1.1) and
    /// confusion distinctions (1.0). IDs are built from ProcessKey with 1-based positions.
    /// AddOfficialSignal skips a derived value whose text already exists, so an enrichment signal
    /// with the same text keeps its own weight and group.
    /// </summary>
    private CompiledProcess Compile(SelectionListProcess process, int index, IReadOnlyDictionary<string, int> documentFrequency, int processCount)
    {
        var positiveSignals = new List<SelectionListSignal>(process.Enrichment.PositiveSignals);
        AddOfficialSignal(positiveSignals, process.ProcessKey + ".official.title", process.Official.Title, 1.5, "official-title");
        for (var i = 0; i < process.Official.Examples.Count; i++) AddOfficialSignal(positiveSignals, process.ProcessKey + $".official.example.{i + 1}", process.Official.Examples[i], 1, "official-example", "exactPhrase");
        for (var i = 0; i < process.Enrichment.DocumentTypeHints.Count; i++) AddOfficialSignal(positiveSignals, process.ProcessKey + $".doctype.{i + 1}", process.Enrichment.DocumentTypeHints[i], 1.2, "document-type", "exactPhrase");
        for (var ruleIndex = 0; ruleIndex < process.ValuationRules.Count; ruleIndex++)
        {
            var criteria = process.ValuationRules[ruleIndex].SelectionCriteria;
            for (var criterionIndex = 0; criterionIndex < criteria.Count; criterionIndex++) AddOfficialSignal(positiveSignals, process.ProcessKey + $".valuation.{ruleIndex + 1}.criterion.{criterionIndex + 1}", criteria[criterionIndex], 1.1, "valuation-criterion", "exactPhrase");
        }
        for (var i = 0; i < process.Enrichment.ConfusedWith.Count; i++)
        {
            // Needs at least two distinct distinctions, and uses at most three. They are joined
            // into one tokenSet signal, so all of their tokens must appear together in a channel.
            var distinctions = process.Enrichment.ConfusedWith[i].Distinctions.Where(value => !string.IsNullOrWhiteSpace(value)).Distinct(StringComparer.OrdinalIgnoreCase).Take(3).ToList();
            if (distinctions.Count >= 2) AddOfficialSignal(positiveSignals, process.ProcessKey + $".confusion.{i + 1}.distinction", string.Join(" ", distinctions), 1.0, "distinction", "tokenSet");
        }
        return new CompiledProcess
        {
            Index = index,
            Process = process,
            Positive = positiveSignals.Select(signal => CompileSignal(signal, documentFrequency, processCount)).ToArray(),
            Negative = process.Enrichment.NegativeSignals.Select(signal => CompileSignal(signal, documentFrequency, processCount)).ToArray()
        };
    }

    private CompiledSignal CompileSignal(SelectionListSignal signal, IReadOnlyDictionary<string, int> documentFrequency, int processCount)
    {
        var normalized = NormalizeForMatch(signal.Value);
        var tokens = normalized.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Averages 1 + ln((N + 1) / (df + 1)) over the signal's tokens. With 9 processes, a token
        // in 4 of them gives 1 + ln(10 / 5) ≈ 1.69, and an unseen token gives 1 + ln 10 ≈ 3.30.
        // The result is later clamped to the range 1 to 4.
        var idf = tokens.Length == 0 ? 1 : tokens.Average(token => 1 + Math.Log((double)(processCount + 1) / (documentFrequency.GetValueOrDefault(token) + 1)));
        var matchMode = (signal.MatchMode ?? "exactPhrase").Replace("-", string.Empty, StringComparison.Ordinal).ToLowerInvariant();
        // The pattern is compiled from the raw Value, not the normalized text. An invalid pattern
        // throws ArgumentException while the matcher is being constructed.
        Regex? regex = string.Equals(signal.MatchMode, "regex", StringComparison.OrdinalIgnoreCase)
            ? new Regex(signal.Value, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant, TimeSpan.FromMilliseconds(250))
            : null;
        return new CompiledSignal
        {
            SignalId = signal.SignalId,
            NormalizedValue = normalized,
            Tokens = tokens,
            MatchMode = matchMode,
            Weight = signal.Weight,
            Channels = signal.Channels.ToHashSet(StringComparer.OrdinalIgnoreCase),
            Group = signal.Group,
            Idf = Math.Clamp(idf, 1, 4.0),
            Regex = regex
        };
    }

    /// <summary>
    /// For each process, collects the distinct normalized tokens of all texts that Compile turns
    /// into signals, then counts how many processes contain each token.
    /// </summary>
    private Dictionary<string, int> BuildDocumentFrequencies(IEnumerable<SelectionListProcess> processes)
    {
        var frequencies = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        foreach (var process in processes)
        {
            var searchableTokens = process.Enrichment.PositiveSignals.Select(signal => signal.Value)
                .Concat(process.Enrichment.NegativeSignals.Select(signal => signal.Value))
                .Append(process.Official.Title)
                .Concat(process.Official.Examples)
                .Concat(process.Enrichment.DocumentTypeHints)
                .Concat(process.ValuationRules.SelectMany(rule => rule.SelectionCriteria))
                .Concat(process.Enrichment.ConfusedWith.Select(confusion => string.Join(" ", confusion.Distinctions.Take(3))))
                .SelectMany(value => NormalizeForMatch(value).Split(' ', StringSplitOptions.RemoveEmptyEntries))
                .Distinct(StringComparer.OrdinalIgnoreCase);
            foreach (var token in searchableTokens) frequencies[token] = frequencies.GetValueOrDefault(token) + 1;
        }
        return frequencies;
    }

    /// <summary>
    /// Expects already normalized, single-space-separated text and drops every token found in the
    /// stop-word set.
    /// </summary>
    private string RemoveStopWords(string value)
    {
        if (_stopWords.Count == 0 || string.IsNullOrWhiteSpace(value)) return value;
        return string.Join(" ", value.Split(' ', StringSplitOptions.RemoveEmptyEntries).Where(token => !_stopWords.Contains(token)));
    }

    /// <summary>
    /// Synonyms apply in catalog order, one after another, so a later rule can rewrite an earlier
    /// rule's output. Stop words are removed last, so a synonym target that is a stop word
    /// disappears.
    /// </summary>
    private string NormalizeForMatch(string? value)
    {
        var normalized = Normalize(value);
        foreach (var synonym in _catalog.Normalization.Synonyms)
        {
            var from = Normalize(synonym.From);
            var to = Normalize(synonym.To);
            if (string.IsNullOrWhiteSpace(from) || string.IsNullOrWhiteSpace(to)) continue;
            // Synonyms are applied on complete-term boundaries only. This prevents a rule
            // such as wok->wwft from rewriting the substring inside "bewoken".
            normalized = $" {normalized} ".Replace($" {from} ", $" {to} ", StringComparison.Ordinal).Trim();
        }
        return RemoveStopWords(normalized);
    }

    /// <summary>
    /// Blank values add nothing. The duplicate check compares plain Normalize output, without
    /// synonyms or stop-word removal.
    /// </summary>
    private static void AddOfficialSignal(List<SelectionListSignal> signals, string id, string? value, double weight, string group, string matchMode = "exactPhrase")
    {
        if (string.IsNullOrWhiteSpace(value)) return;
        var canonical = Normalize(value);
        if (signals.Any(signal => string.Equals(Normalize(signal.Value), canonical, StringComparison.Ordinal))) return;
        signals.Add(new SelectionListSignal { SignalId = id, Value = value, MatchMode = matchMode, Weight = weight, Group = group, Source = "official" });
    }

    /// <summary>
    /// Holds a channel's normalized text for phrase and regex searches, plus case-insensitive token
    /// counts for tokenSet matching and candidate lookup.
    /// </summary>
    private sealed class NormalizedChannel
    {
        public NormalizedChannel(string text)
        {
            Text = text;
            TokenCounts = text.Split(' ', StringSplitOptions.RemoveEmptyEntries)
                .GroupBy(token => token, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(group => group.Key, group => group.Count(), StringComparer.OrdinalIgnoreCase);
        }
        public string Text { get; }
        public Dictionary<string, int> TokenCounts { get; }
    }

    private sealed class CompiledProcess
    {
        public required int Index { get; init; }
        public required SelectionListProcess Process { get; init; }
        public required CompiledSignal[] Positive { get; init; }
        public required CompiledSignal[] Negative { get; init; }
    }

    private sealed class CompiledSignal
    {
        public required string SignalId { get; init; }
        public required string NormalizedValue { get; init; }
        public required IReadOnlyList<string> Tokens { get; init; }
        public required string MatchMode { get; init; }
        public required double Weight { get; init; }
        public required HashSet<string> Channels { get; init; }
        public required string Group { get; init; }
        public required double Idf { get; init; }
        /// <summary>
        /// Non-null only when the signal's MatchMode is "regex" (any case). CountMatches then
        /// checks it before any other mode.
        /// </summary>
        public Regex? Regex { get; init; }
    }
}
