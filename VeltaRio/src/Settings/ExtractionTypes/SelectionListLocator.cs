/*
 * Classifies workflow documents against a catalog of processes: for each document it gathers page
 * text, file name, path, import fields and metadata, passes them to the catalog's matcher and
 * turns the match into a result carrying the process, selection list, actor and valuation data.
 * The catalog file is loaded once and reused until its path, timestamp or size changes.
 * Per-document results are kept in a cache keyed by document, catalog digest and a settings hash,
 * so repeat executions skip OCR and matching. Text comes from an explicit .docx page split, stored
 * or freshly produced OCR, text extracted from Office and PDF files, or plain text files. After
 * all documents are handled, diagnostics go either into an active diagnostic run or straight to
 * the configured directory.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace VeltaRio.Settings.ExtractionTypes
{
    [Serializable]
    public sealed class SelectionListLocator : FormatLocator, IClassificationLocator
    {
        /// <summary>
        /// Result type used when the matcher's decision is Review, so the document is not assigned
        /// to a real process key.
        /// </summary>
        public const string ReviewType = "__SELECTIONLIST_REVIEW__";
        /// <summary>
        /// Result type for every decision other than AutoMatch or Review, so unmatched documents
        /// still carry a recognisable type.
        /// </summary>
        public const string UnmatchedType = "__SELECTIONLIST_UNMATCHED__";

        /// <summary>
        /// Catalog and matcher are cached as a pair and are not serialized, so a deserialized
        /// locator reloads the catalog on its first execution.
        /// </summary>
        [NonSerialized] private SelectionList.SelectionListCatalogSnapshot _catalogSnapshot;
        [NonSerialized] private SelectionList.SelectionListMatcher _matcher;
        /// <summary>
        /// Cached results keyed by the document object; an entry is reused only while the catalog
        /// digest and settings hash stored with it still match.
        /// </summary>
        [NonSerialized] private Dictionary<WorkflowDocument, CachedSelectionResult> _resultCache;
        /// <summary>
        /// Guards execution and the catalog pair; Monitor locks are reentrant, so GetCatalog taking
        /// it again inside Execute does not block.
        /// </summary>
        private readonly object _catalogLock = new();

        /// <summary>
        /// Number of ranked candidates the matcher is asked for; Validate accepts 1 to 100 and
        /// loading falls back to 5 for zero or below.
        /// </summary>
        public int DiagnosticTopCandidateCount { get; set; } = 5;

        public SelectionListLocator()
        {
            Results = new List<IClassLocatorResult>();
            Fields = CreateFields();
            // Every page is searchable by default; the page range also feeds the configuration
            // hash.
            Region = new Region { SearchablePages = "1-N" };
            LocatorOcrType = LocatorOcrTypes.ExistingIfPossibleOrOcr;
        }

        public override LocatorTypes LocatorType => LocatorTypes.SelectionList;
        public string CatalogPath { get; set; }
        public string GoldenSetPath { get; set; }
        public SelectionList.SelectionListDiagnosticOutputMode DiagnosticOutputMode { get; set; }
        public string DiagnosticOutputDirectory { get; set; }
        public List<ILocatorField> Fields { get; set; }
        public List<IClassLocatorResult> Results { get; set; }
        /// <summary>
        /// Settings the designer edits beside the catalog: the script locator that narrows the
        /// candidate types, whether subprocesses are looked up, the preselection file, the golden
        /// set's type filter and the key and buckets diagnostics hash features with.
        /// </summary>
        public Guid CandidateTypesScriptLocatorId { get; set; }
        public bool ResolveSubprocesses { get; set; }
        public string PreselectionPath { get; set; }
        public string GoldenSetTypeFilterRegex { get; set; }
        public string DiagnosticFeatureHashKey { get; set; }
        public int DiagnosticFeatureBucketCount { get; set; }

        /// <summary>
        /// The diagnostic run the executions belong to until it is disposed: their results go into
        /// it, and its Complete writes them in one file, instead of a file each execution.
        /// </summary>
        [NonSerialized] private SelectionList.SelectionListDiagnosticRun _diagnosticRun;

        /// <summary>
        /// Starts a run that collects the results of later executions; the callback clears the
        /// field when the run ends, so executions go back to writing their own files. Calling it
        /// again replaces any run still held.
        /// </summary>
        public SelectionList.SelectionListDiagnosticRun BeginDiagnosticRun()
        {
            _diagnosticRun = new SelectionList.SelectionListDiagnosticRun(this, () => _diagnosticRun = null);
            return _diagnosticRun;
        }

        public override List<IAlternative> Execute(
            List<string> targetText,
            List<WorkflowDocument> docs,
            int processId,
            IProgress<ProgressMessage> progress,
            CancellationToken ct,
            bool ignorePageRestrictions = false,
            string fileCriteria = ".*",
            IDocumentProcess docProcess = null,
            bool stopOnFirst = false)
        {
            // Executions are serialized on the catalog lock, which keeps Results, the result cache
            // and the catalog pair consistent across callers.
            lock (_catalogLock)
            {
                return ExecuteCore(
                    targetText,
                    docs,
                    processId,
                    progress,
                    ct,
                    ignorePageRestrictions,
                    fileCriteria,
                    docProcess,
                    stopOnFirst);
            }
        }

        /// <summary>
        /// Results are stored in Results and the method returns null on both paths, so callers must
        /// read Results after the call.
        /// </summary>
        private List<IAlternative> ExecuteCore(
            List<string> targetText,
            List<WorkflowDocument> docs,
            int processId,
            IProgress<ProgressMessage> progress,
            CancellationToken ct,
            bool ignorePageRestrictions,
            string fileCriteria,
            IDocumentProcess docProcess,
            bool stopOnFirst)
        {
            progress?.Report(new ProgressMessage(
                $"Executing selection list locator: {Name}",
                processId,
                ProgressTypes.UPDATE_FEEDBACK));

            // Results is replaced each call, so an empty or null document list leaves it empty
            // rather than holding the previous run.
            Results = new List<IClassLocatorResult>();
            if (docs is null || docs.Count == 0) return null;

            var (catalogSnapshot, matcher) = GetCatalog(progress, processId);
            // The file filter is case-insensitive and limited to 250 ms per match; a slow pattern
            // ends the execution with a match timeout exception.
            var pattern = new Regex(
                fileCriteria,
                RegexOptions.IgnoreCase | RegexOptions.CultureInvariant,
                TimeSpan.FromMilliseconds(250));
            var locatorResults = new List<SelectionListLocatorResult>();
            // Computed once per execution so every cache lookup and stored entry in this call uses
            // the same settings hash.
            var configurationHash = ComputeConfigurationHash();

            _resultCache ??= new Dictionary<WorkflowDocument, CachedSelectionResult>();
            // Simple size bound: once more than 1024 documents are cached the whole cache is
            // dropped instead of evicting single entries.
            if (_resultCache.Count > 1024) _resultCache.Clear();

            foreach (var doc in docs)
            {
                ct.ThrowIfCancellationRequested();
                // Documents without an original file name bypass the filter and are always
                // classified.
                if (!string.IsNullOrWhiteSpace(doc.OriginalFileName) && !pattern.IsMatch(doc.OriginalFileName))
                    continue;
                // The locator reads only the first media entry, so documents with zero or several
                // media files stop the whole execution.
                if (doc.Media.Count != 1)
                    throw new InvalidOperationException(
                        $"{nameof(SelectionListLocator)} only supports documents with a single media file.");

                // The cache is used only when no target text was passed, because supplied text
                // replaces file text and would give a different input.
                if ((targetText is null || targetText.Count == 0)
                    && _resultCache.TryGetValue(doc, out var cachedResult)
                    && cachedResult.CatalogSha256 == catalogSnapshot.Sha256
                    && cachedResult.ConfigurationHash == configurationHash)
                {
                    locatorResults.Add(cachedResult.Result);
                    Results.Add(cachedResult.Result);
                    continue;
                }

                // The elapsed time covers getting text, building the input and matching, but not
                // building the result.
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                var ocrResult = GetOrGenerateOcrResult(
                    doc,
                    processId,
                    progress,
                    ct,
                    docProcess);
                var input = BuildDocument(doc, ocrResult, targetText);
                var match = matcher.Match(input, DiagnosticTopCandidateCount);
                stopwatch.Stop();

                var result = BuildResult(
                    catalogSnapshot.Catalog,
                    doc,
                    input,
                    match,
                    configurationHash,
                    stopwatch.Elapsed.TotalMilliseconds);
                // Example: an accepted key "P1" collects every catalog process whose parent key is
                // "p1" or "P1"; with no accepted process the list is empty and the status is
                // Unresolved.
                if (ResolveSubprocesses)
                {
                    // The subprocesses of the accepted process are the catalog's processes whose
                    // parent it is.
                    var subprocessKeys = catalogSnapshot.Catalog.Processes
                        .Where(process => result.ProcessKey != null && string.Equals(process.ParentProcessKey, result.ProcessKey, StringComparison.OrdinalIgnoreCase))
                        .Select(process => process.ProcessKey)
                        .ToList();
                    result.SubprocessNames = string.Join("; ", subprocessKeys);
                    result.SubprocessStatus = subprocessKeys.Count > 0
                        ? SelectionList.SelectionListSubprocessStatus.Resolved
                        : SelectionList.SelectionListSubprocessStatus.Unresolved;
                }
                locatorResults.Add(result);
                Results.Add(result);
                // Same condition as the cache lookup above: results built from caller-supplied
                // text are never stored.
                if (targetText is null || targetText.Count == 0)
                {
                    _resultCache[doc] = new CachedSelectionResult(
                        catalogSnapshot.Sha256,
                        configurationHash,
                        result);
                }

                progress?.Report(new ProgressMessage(
                    $"Selection list '{Name}' [{result.FileName}]: {result.DecisionStatus}, " +
                    $"candidate={result.SuggestedProcessKey ?? "none"}, " +
                    $"confidence={result.Confidence:0.##}%, valuation={result.ValuationStatus}",
                    processId,
                    ProgressTypes.UPDATE_FEEDBACK));
            }

            // Runs once after the loop, so one diagnostic write covers every document of this
            // execution, cached ones included.
            TryWriteDiagnostics(catalogSnapshot, locatorResults, progress, processId);
            return null;
        }

        public override System.Xml.XmlElement SaveToXml(System.Xml.XmlDocument xml)
        {
            var element = base.SaveToXml(xml);
            Append(xml, element, "CatalogPath", CatalogPath);
            Append(xml, element, "GoldenSetPath", GoldenSetPath);
            // The output mode is stored as its integer value, matching LoadFromXml, which reads it
            // back with LoadInteger.
            Append(
                xml,
                element,
                "DiagnosticOutputMode",
                ((int)DiagnosticOutputMode).ToString(CultureInfo.InvariantCulture));
            Append(xml, element, "DiagnosticOutputDirectory", DiagnosticOutputDirectory);
            Append(
                xml,
                element,
                "DiagnosticTopCandidateCount",
                DiagnosticTopCandidateCount.ToString(CultureInfo.InvariantCulture));
            Append(xml, element, "CandidateTypesScriptLocatorId", CandidateTypesScriptLocatorId.ToString());
            // bool.ToString writes "True" or "False"; LoadFromXml compares against bool.TrueString
            // exactly, so only "True" reads back as enabled.
            Append(xml, element, "ResolveSubprocesses", ResolveSubprocesses.ToString());
            Append(xml, element, "PreselectionPath", PreselectionPath);
            Append(xml, element, "GoldenSetTypeFilterRegex", GoldenSetTypeFilterRegex);
            Append(xml, element, "DiagnosticFeatureHashKey", DiagnosticFeatureHashKey);
            Append(xml, element, "DiagnosticFeatureBucketCount", DiagnosticFeatureBucketCount.ToString(CultureInfo.InvariantCulture));
            return element;
        }

        public override ISettingsObject LoadFromXml(XmlNode xnMain, bool optional)
        {
            // Base settings load first; each property here is optional, so older XML without these
            // elements still loads.
            base.LoadFromXml(xnMain, optional);
            CatalogPath = SettingsLoader.LoadString(xnMain, "CatalogPath", optional: true);
            GoldenSetPath = SettingsLoader.LoadString(xnMain, "GoldenSetPath", optional: true);
            DiagnosticOutputMode = (SelectionList.SelectionListDiagnosticOutputMode)
                SettingsLoader.LoadInteger(xnMain, "DiagnosticOutputMode", optional: true);
            DiagnosticOutputDirectory = SettingsLoader.LoadString(
                xnMain,
                "DiagnosticOutputDirectory",
                optional: true);
            var topCandidates = SettingsLoader.LoadInteger(
                xnMain,
                "DiagnosticTopCandidateCount",
                optional: true);
            // A top-candidate count of zero or below is replaced with the default of 5 rather than
            // rejected.
            DiagnosticTopCandidateCount = topCandidates > 0 ? topCandidates : 5;
            CandidateTypesScriptLocatorId = SettingsLoader.LoadGuid(xnMain, "CandidateTypesScriptLocatorId", optional: true);
            ResolveSubprocesses = SettingsLoader.LoadString(xnMain, "ResolveSubprocesses", optional: true) == bool.TrueString;
            PreselectionPath = SettingsLoader.LoadString(xnMain, "PreselectionPath", optional: true);
            GoldenSetTypeFilterRegex = SettingsLoader.LoadString(xnMain, "GoldenSetTypeFilterRegex", optional: true);
            DiagnosticFeatureHashKey = SettingsLoader.LoadString(xnMain, "DiagnosticFeatureHashKey", optional: true);
            DiagnosticFeatureBucketCount = SettingsLoader.LoadInteger(xnMain, "DiagnosticFeatureBucketCount", optional: true);
            // Fields and Results are not read from XML; Fields are rebuilt with the same fixed Ids
            // each time, so references to them survive a reload.
            Fields = CreateFields();
            Results = new List<IClassLocatorResult>();
            return this;
        }

        public override List<ValidateResult> Validate()
        {
            var results = base.Validate();
            // Catalog errors come from the catalog loader and are added as locator validation
            // results.
            var projectCatalogPath = ResolveProjectPath(CatalogPath);
            results.AddRange(SelectionList.SelectionListCatalogLoader.ValidateAsLocatorResults(
                projectCatalogPath));

            // The golden set is checked only when nothing failed so far, because loading it needs
            // a catalog that loads without errors.
            if (results.Count == 0 && !string.IsNullOrWhiteSpace(GoldenSetPath))
            {
                try
                {
                    var validationCatalog = SelectionList.SelectionListCatalogLoader.Load(
                        projectCatalogPath);
                    SelectionList.SelectionListGoldenSet.Load(
                        ResolveProjectPath(GoldenSetPath),
                        validationCatalog.Catalog);
                }
                catch (Exception ex)
                {
                    // Any failure loading the catalog or golden set becomes a single validation
                    // message with the exception text.
                    results.Add(new ValidateResult(
                        $"{nameof(SelectionListLocator)} golden set: {ex.Message}"));
                }
            }

            // Catches integer values read from XML that have no matching output mode member.
            if (!Enum.IsDefined(
                typeof(SelectionList.SelectionListDiagnosticOutputMode),
                DiagnosticOutputMode))
            {
                results.Add(new ValidateResult(
                    $"{nameof(SelectionListLocator)}: invalid diagnostic output mode."));
            }
            if (DiagnosticTopCandidateCount is < 1 or > 100)
            {
                results.Add(new ValidateResult(
                    $"{nameof(SelectionListLocator)}: " +
                    $"{nameof(DiagnosticTopCandidateCount)} must be between 1 and 100."));
            }
            return results;
        }

        public string ResolveProjectPath(string path)
        {
            // Blank paths resolve to null; other paths are resolved relative to this locator's
            // project.
            return string.IsNullOrWhiteSpace(path)
                ? null
                : CEActRouting.Settings.ProjectsCollection.ParseRelativePath(path, ProjectId);
        }

        /// <summary>
        /// Returns the cached catalog and matcher while the file on disk is unchanged, otherwise
        /// reloads both together so the matcher always belongs to the snapshot returned with it.
        /// </summary>
        private (SelectionList.SelectionListCatalogSnapshot Catalog,
            SelectionList.SelectionListMatcher Matcher) GetCatalog(
            IProgress<ProgressMessage> progress,
            int processId)
        {
            var resolvedPath = ResolveProjectPath(CatalogPath);
            var file = new FileInfo(resolvedPath ?? string.Empty);

            lock (_catalogLock)
            {
                // The cache is reused only if the file exists and its full path
                // (case-insensitive), last write time and length all equal the snapshot's; any
                // difference forces a reload.
                if (_catalogSnapshot is not null
                    && file.Exists
                    && string.Equals(
                        _catalogSnapshot.Path,
                        file.FullName,
                        StringComparison.OrdinalIgnoreCase)
                    && _catalogSnapshot.LastWriteTimeUtc == file.LastWriteTimeUtc
                    && _catalogSnapshot.Length == file.Length)
                {
                    return (_catalogSnapshot, _matcher);
                }

                try
                {
                    // The new snapshot and matcher are assigned only after both are built, so a
                    // failure leaves the previous pair intact.
                    var snapshot = SelectionList.SelectionListCatalogLoader.Load(resolvedPath);
                    var matcher = new SelectionList.SelectionListMatcher(snapshot.Catalog);

                    _catalogSnapshot = snapshot;
                    _matcher = matcher;
                }
                catch (Exception ex) when (_catalogSnapshot is not null)
                {
                    // With a previous snapshot a failed reload is only a warning and the old
                    // catalog keeps working; without one the filter is false and the exception
                    // propagates.
                    progress?.Report(new ProgressMessage(
                        $"Selection list catalog reload failed; continuing with catalog " +
                        $"{_catalogSnapshot.Catalog.CatalogId} {_catalogSnapshot.Catalog.CatalogVersion}: {ex.Message}",
                        processId,
                        ProgressTypes.WARNING));
                }

                // Guards against ending with no snapshot at all, which stops the execution.
                return (_catalogSnapshot ?? throw new InvalidDataException("Selection list catalog could not be loaded."), _matcher);
            }
        }

        /// <summary>
        /// Returns the first text source available, in this order: any stored OCR result when
        /// UseFirstAvailableOcrResult is set, the result for OcrSettingsId, a generic result or
        /// text extracted from the file, then a fresh OCR run. Null means no text could be
        /// obtained.
        /// </summary>
        private OcrResult GetOrGenerateOcrResult(
            WorkflowDocument doc,
            int processId,
            IProgress<ProgressMessage> progress,
            CancellationToken ct,
            IDocumentProcess docProcess)
        {
            var media = doc.Media[0];
            // Makes sure the media has a result list, because results found or made here are added
            // to it for later calls.
            media.OcrResults ??= new List<OcrResult>();

            if (UseFirstAvailableOcrResult)
            {
                // Prefers a result produced by an OCR profile and falls back to any OCR result; it
                // is used only if some page has text.
                var firstAvailable =
                    media.OcrResults.FirstOrDefault(
                        result => result.ResultType == RecogResultTypes.OcrResult
                               && result.ProfileId != Guid.Empty) ??
                    media.OcrResults.FirstOrDefault(
                        result => result.ResultType == RecogResultTypes.OcrResult);
                if (ContainsText(firstAvailable))
                    return firstAvailable;
            }

            var profileId = OcrSettingsId;
            var existing = media.OcrResults.FirstOrDefault(
                result => result.ResultType == RecogResultTypes.OcrResult
                       && result.ProfileId == profileId);
            if (ContainsText(existing))
                return existing;

            // For NoOcrOrExisting this step is skipped and the method goes on to the OCR run
            // below.
            if (LocatorOcrType != LocatorOcrTypes.NoOcrOrExisting)
            {
                var generic = media.OcrResults.FirstOrDefault(
                    result => result.ResultType == RecogResultTypes.OcrResult
                           && result.ProfileId == Guid.Empty);
                // A generic result with no text is replaced by text read from the file itself, if
                // the format allows it.
                if (!ContainsText(generic))
                    generic = ExtractExistingText(doc, progress, processId);
                if (ContainsText(generic))
                {
                    // Stores extracted text on the media so the next call finds it as the generic
                    // result without reading the file again.
                    if (!media.OcrResults.Contains(generic))
                        media.OcrResults.Add(generic);
                    return generic;
                }
                // ExistingIfPossible never runs OCR, so without usable text the document has no
                // OCR input.
                if (LocatorOcrType == LocatorOcrTypes.ExistingIfPossible)
                    return null;
            }

            // OCR runs only when the OCR settings are recognition settings; otherwise there is
            // nothing to run with.
            if (OcrSettings is not CEActRecognition.Settings.OcrSettings ocrSettings)
                return null;

            try
            {
                var ocrResults = new CEActRecognition.Recognizer(progress, processId, ct)
                    .PerformOcr(
                        doc.StoredFullName,
                        ocrSettings,
                        null,
                        docProcess,
                        doc,
                        true);
                if (ocrResults is not null)
                {
                    foreach (var result in ocrResults.Where(result => result is not null))
                    {
                        if (!media.OcrResults.Contains(result))
                            media.OcrResults.Add(result);
                    }

                    // Prefers the result produced by the configured profile and falls back to the
                    // first result returned.
                    return ocrResults.FirstOrDefault(
                               result => result?.ProfileId == profileId)
                           ?? ocrResults.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                // OCR failures are reported as warnings and yield null, so one bad file does not
                // stop the other documents.
                progress?.Report(new ProgressMessage(
                    $"Error performing OCR on '{doc.StoredFullName}': {ex.Message}",
                    processId,
                    ProgressTypes.WARNING));
            }

            return null;
        }

        /// <summary>
        /// Reads the text a file already contains, choosing a reader by extension; returns null for
        /// unsupported formats, image-only PDFs or failures.
        /// </summary>
        private static OcrResult ExtractExistingText(
            WorkflowDocument doc,
            IProgress<ProgressMessage> progress,
            int processId)
        {
            // Normalises the extension to the enum spelling, e.g. ".tiff" becomes "TIF" and
            // ".jpeg" becomes "JPG".
            var extension = System.IO.Path.GetExtension(doc.StoredFullName).TrimStart('.').ToUpperInvariant()
                .Replace("TIFF", "TIF")
                .Replace("JPEG", "JPG");
            // ".htm" becomes "HTML"; ".html" is untouched because "HTML" does not end with "HTM".
            if (extension.EndsWith("HTM", StringComparison.Ordinal))
                extension = extension.Replace("HTM", "HTML");

            try
            {
                // The extension must equal a member name of the supported-format enum for that
                // reader, compared case-sensitively after upper-casing.
                if (Enum.GetNames(typeof(SupportedFileFormatsWord)).Contains(extension))
                {
                    return new WordReader()
                        .SearchRegex(doc.StoredFullName, new List<IExtractionPattern>(), new Region(), true, false)
                        .result;
                }
                if (Enum.GetNames(typeof(SupportedFileFormatsExcel)).Contains(extension))
                {
                    return new ExcelReader()
                        .SearchRegex(doc.StoredFullName, new List<IExtractionPattern>(), new Region(), true, false)
                        .result;
                }
                if (Enum.GetNames(typeof(SupportedFileFormatsPowerPoint)).Contains(extension))
                {
                    return new PptReader()
                        .SearchRegex(doc.StoredFullName, new List<IExtractionPattern>(), new Region(), true, false)
                        .result;
                }
                // PDF text is not read when running as the ACTEXTRACTION_CONTROL assembly.
                if (extension == "PDF"
                    && Global.ExecutingAssembly != ExecutingAssembly.ACTEXTRACTION_CONTROL)
                {
                    var pdfReader = new PdfReader();
                    // Only PDFs that the reader reports as carrying both image and text are read
                    // here.
                    if (pdfReader.IsPdfImageAndText(doc.StoredFullName))
                    {
                        return pdfReader.ExtractWords(
                            doc.StoredFullName,
                            !doc.Media[0].IsGenerated);
                    }
                }
            }
            catch (Exception ex)
            {
                progress?.Report(new ProgressMessage(
                    $"Error extracting existing text from '{doc.StoredFullName}': {ex.Message}",
                    processId,
                    ProgressTypes.WARNING));
            }

            return null;
        }

        /// <summary>
        /// True only when some page has non-blank plain text or OCR text; a null result or null
        /// page list gives false.
        /// </summary>
        private static bool ContainsText(OcrResult result) =>
            result?.Pages?.Any(page =>
                !string.IsNullOrWhiteSpace(page.PlainText)
                || !string.IsNullOrWhiteSpace(page.Ocr)) == true;

        /// <summary>
        /// Builds the matcher input; page text comes from the first of: a .docx with more than one
        /// explicit page, OCR pages, caller target text, a plain text file.
        /// </summary>
        private static SelectionList.SelectionListDocument BuildDocument(
            WorkflowDocument doc,
            OcrResult ocr,
            IReadOnlyList<string> targetText)
        {
            var channels = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var docxPages = ReadExplicitDocxPages(doc.StoredFullName);

            // A .docx with a single page falls through to the OCR pages, so only a real page split
            // replaces OCR text.
            if (docxPages.Count > 1)
            {
                AddPageChannels(channels, docxPages);
            }
            else if (ocr is not null)
            {
                // Pages are ordered by PageIndex so page channels follow document order whatever
                // order OCR stored them in.
                var pages = ocr.Pages.OrderBy(page => page.PageIndex).Select(PageText).ToList();
                AddPageChannels(channels, pages);
            }

            // Fallback only when no channel has text, e.g. an image without OCR or a text file
            // with no OCR result.
            if (!channels.Values.Any(value => !string.IsNullOrWhiteSpace(value)))
            {
                var text = targetText is { Count: > 0 }
                    ? string.Join(Environment.NewLine, targetText)
                    : ReadPlainTextDocument(doc.StoredFullName);
                // Form feeds split the text into pages; text without one becomes page1 only.
                AddPageChannels(channels, text?.Split('\f'));
            }

            var originalFileName = doc.OriginalFileName;
            // The original name is preferred so the matcher sees the name the document arrived
            // with, not the stored copy's name.
            var fileName = System.IO.Path.GetFileName(
                string.IsNullOrWhiteSpace(originalFileName)
                    ? doc.StoredFullName
                    : originalFileName);
            var originalPath = string.IsNullOrWhiteSpace(originalFileName)
                ? System.IO.Path.GetDirectoryName(doc.StoredFullName)
                : System.IO.Path.GetDirectoryName(originalFileName);

            // Blank field names are dropped and names differing only in case collapse into one
            // entry; the last value wins, so "ActorId"="A" then "actorid"="B" gives "B".
            var importFields = (doc.ImportFields ?? new List<ImportField>())
                .Where(field => !string.IsNullOrWhiteSpace(field.Name))
                .GroupBy(field => field.Name, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(
                    group => group.Key,
                    group => group.Last().Value,
                    StringComparer.OrdinalIgnoreCase);
            // The selection-list specific import field takes precedence over the generic one;
            // blank values count as missing.
            var actorId = GetImport("SelectionListActorId") ?? GetImport("ActorId");
            var selectionListId = GetImport("SelectionListId");
            // Parsed with the invariant culture and read as local time; an unparsable or missing
            // date gives null instead of an error.
            var documentDate = DateTime.TryParse(
                GetImport("SelectionListDocumentDate") ?? GetImport("DocumentDate"),
                CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeLocal,
                out var parsedDate)
                ? (DateTime?)parsedDate
                : null;

            // Metadata is the subject, the original object file name, then each import field's
            // name and value, joined with spaces after blanks are removed.
            var metadata = new[] { doc.Subject, doc.OriginalObjectFileName }
                .Concat(importFields.SelectMany(
                    field => new[] { field.Key, field.Value }));
            return new SelectionList.SelectionListDocument
            {
                FileName = fileName,
                OriginalPath = originalPath,
                Metadata = string.Join(" ", metadata.Where(value => !string.IsNullOrWhiteSpace(value))),
                ActorId = actorId,
                SelectionListId = selectionListId,
                DocumentDate = documentDate,
                Channels = channels
            };

            // Plain text is preferred; OCR text is used only when the plain text is blank.
            static string PageText(OcrPage page) =>
                string.IsNullOrWhiteSpace(page.PlainText) ? page.Ocr : page.PlainText;

            string GetImport(string name) =>
                importFields.TryGetValue(name, out var value) && !string.IsNullOrWhiteSpace(value)
                    ? value
                    : null;
        }

        /// <summary>
        /// Maps pages to fixed channels: the first three pages by position and every later page
        /// joined into "remaining"; blank pages get no key.
        /// </summary>
        private static void AddPageChannels(
            IDictionary<string, string> channels,
            IEnumerable<string> pageTexts)
        {
            var pages = (pageTexts ?? Enumerable.Empty<string>()).ToList();
            // Positions are fixed, so a blank second page leaves no "page2" key while the third
            // page still goes to "page3".
            if (pages.Count > 0 && !string.IsNullOrWhiteSpace(pages[0]))
                channels["page1"] = pages[0];
            if (pages.Count > 1 && !string.IsNullOrWhiteSpace(pages[1]))
                channels["page2"] = pages[1];
            if (pages.Count > 2 && !string.IsNullOrWhiteSpace(pages[2]))
                channels["page3"] = pages[2];
            // Example: five pages with page four blank give "remaining" equal to page five alone.
            if (pages.Count > 3)
            {
                var remaining = string.Join(
                    Environment.NewLine,
                    pages.Skip(3).Where(value => !string.IsNullOrWhiteSpace(value)));
                if (!string.IsNullOrWhiteSpace(remaining))
                    channels["remaining"] = remaining;
            }
        }

        /// <summary>
        /// Reads whole files with a fixed set of text extensions; anything else, or a missing file,
        /// gives null.
        /// </summary>
        private static string ReadPlainTextDocument(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || !File.Exists(path))
                return null;

            var extension = System.IO.Path.GetExtension(path);
            // The pattern match compares exactly, so ".TXT" in upper case is not read.
            if (extension is not (".txt" or ".tsv" or ".csv" or ".xml" or ".log" or ".json" or ".md"))
                return null;

            return File.ReadAllText(path);
        }

        /// <summary>
        /// Splits a .docx body into pages at explicit page breaks and at the page breaks Word
        /// recorded when it last rendered the document. Returns an empty list for other files or
        /// when no page has text.
        /// </summary>
        private static List<string> ReadExplicitDocxPages(string path)
        {
            if (!string.Equals(System.IO.Path.GetExtension(path), ".docx", StringComparison.OrdinalIgnoreCase)
                || !File.Exists(path))
            {
                return new List<string>();
            }

            try
            {
                // The document is read directly as a zip archive; the body lives in
                // word/document.xml.
                using var archive = System.IO.Compression.ZipFile.OpenRead(path);
                var entry = archive.GetEntry("word/document.xml");
                if (entry is null)
                    return new List<string>();

                using var stream = entry.Open();
                var document = System.Xml.Linq.XDocument.Load(
                    stream,
                    System.Xml.Linq.LoadOptions.None);
                // WordprocessingML main namespace, needed to match the paragraph, text, tab and
                // break elements.
                var w = (System.Xml.Linq.XNamespace)
                    "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
                var pages = new List<string>();
                var current = new StringBuilder();

                // Every paragraph ends with a line break, so paragraphs stay separate lines within
                // a page.
                foreach (var paragraph in document.Descendants(w + "p"))
                {
                    foreach (var element in paragraph.Descendants())
                    {
                        // Text runs are appended as-is and tabs become single spaces.
                        if (element.Name == w + "t")
                            current.Append(element.Value);
                        else if (element.Name == w + "tab")
                            current.Append(' ');
                        else if (element.Name == w + "br")
                        {
                            // Only breaks typed "page" end a page; line and column breaks become
                            // line breaks.
                            if (string.Equals(
                                (string)element.Attribute(w + "type"),
                                "page",
                                StringComparison.OrdinalIgnoreCase))
                            {
                                pages.Add(current.ToString());
                                current.Clear();
                            }
                            else
                            {
                                current.AppendLine();
                            }
                        }
                        else if (element.Name == w + "lastRenderedPageBreak")
                        {
                            // Word's rendered page breaks also end a page, so documents without
                            // explicit breaks can still be split.
                            pages.Add(current.ToString());
                            current.Clear();
                        }
                    }
                    current.AppendLine();
                }

                // The text after the last break is the final page, so one break yields two pages.
                pages.Add(current.ToString());
                // Pages are kept with blank entries in place so page positions stay intact; only
                // an all-blank body becomes an empty list.
                return pages.Any(value => !string.IsNullOrWhiteSpace(value))
                    ? pages
                    : new List<string>();
            }
            catch (System.IO.InvalidDataException)
            {
                // A corrupt archive, unreadable file or malformed XML gives no pages, and the
                // caller falls back to OCR text; other exceptions propagate.
                return new List<string>();
            }
            catch (System.IO.IOException)
            {
                return new List<string>();
            }
            catch (System.Xml.XmlException)
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Assumes an AutoMatch decision comes with a best candidate, because its process key is
        /// read without a null check.
        /// </summary>
        private static SelectionListLocatorResult BuildResult(
            SelectionList.SelectionListCatalog catalog,
            WorkflowDocument doc,
            SelectionList.SelectionListDocument input,
            SelectionList.SelectionListMatchResult match,
            string configurationHash,
            double elapsedMilliseconds)
        {
            var candidate = match.BestCandidate?.Process;
            // Process, selection list and actor fields are filled only for AutoMatch; suggested
            // fields are also filled for Review.
            var accepted = match.DecisionStatus == SelectionList.SelectionListDecisionStatus.AutoMatch;
            var valuation = match.ValuationRule;
            // Each actor id is replaced by the catalog actor's name when one matches
            // case-insensitively, otherwise the raw id is kept; names are comma-separated.
            var actors = candidate is null
                ? null
                : string.Join(
                    ", ",
                    candidate.ActorIds.Select(
                        actorId => catalog.Actors.FirstOrDefault(
                                       actor => string.Equals(
                                           actor.ActorId,
                                           actorId,
                                           StringComparison.OrdinalIgnoreCase))?.Name
                                   ?? actorId));
            // The candidate's own selection list title wins; otherwise the title of the catalog
            // source whose id equals the candidate's selection list id.
            var selectionListTitle = candidate?.SelectionListTitle
                                     ?? (candidate is null
                                         ? null
                                         : catalog.Sources.FirstOrDefault(
                                             source => string.Equals(
                                                 source.SourceId,
                                                 candidate.SelectionListId,
                                                 StringComparison.OrdinalIgnoreCase))?.Title);

            // Confidence is the best score times 100, e.g. 0.873 becomes 87.3, and is 0 when there
            // is no candidate.
            return new SelectionListLocatorResult
            {
                Type = match.DecisionStatus switch
                {
                    SelectionList.SelectionListDecisionStatus.AutoMatch => candidate.ProcessKey,
                    SelectionList.SelectionListDecisionStatus.Review => ReviewType,
                    _ => UnmatchedType
                },
                Confidence = (match.BestCandidate?.Score ?? 0d) * 100d,
                CatalogId = catalog.CatalogId,
                CatalogVersion = catalog.CatalogVersion,
                ConfigurationHash = configurationHash,
                ElapsedMilliseconds = elapsedMilliseconds,
                ProcessKey = accepted ? candidate?.ProcessKey : null,
                ProcessCode = accepted ? candidate?.Code : null,
                ProcessTitle = accepted ? candidate?.Official.Title : null,
                ProcessPath = accepted && candidate is not null
                    ? string.Join(
                        " > ",
                        candidate.Path.Append(candidate.Official.Title)
                            .Where(value => !string.IsNullOrWhiteSpace(value)))
                    : null,
                SuggestedProcessKey = match.DecisionStatus == SelectionList.SelectionListDecisionStatus.Unmatched
                    ? null
                    : candidate?.ProcessKey,
                SuggestedProcessTitle = match.DecisionStatus == SelectionList.SelectionListDecisionStatus.Unmatched
                    ? null
                    : candidate?.Official.Title,
                SelectionListId = accepted ? candidate?.SelectionListId : null,
                SelectionListTitle = accepted ? selectionListTitle : null,
                Actor = accepted ? actors : null,
                ValuationRuleId = valuation?.RuleId,
                ValuationAction = valuation?.Action,
                RetentionPeriod = valuation?.Period,
                RetentionTrigger = valuation?.Trigger?.Description,
                ValuationRaw = valuation?.Raw,
                ValuationStatus = match.ValuationStatus,
                DecisionStatus = match.DecisionStatus,
                ScoreMargin = match.ScoreMargin,
                OriginalPath = input.OriginalPath,
                Candidates = match.Candidates.ToList(),
                Document = doc,
                FileNameFull = doc.StoredFullName
            };
        }

        /// <summary>
        /// Hashes the settings that shape a result, so changing any of them makes every cached
        /// entry stale. Enum values take part by name.
        /// </summary>
        private string ComputeConfigurationHash()
        {
            const string delimiter = "|";
            var payload = string.Join(
                delimiter,
                Id,
                CatalogPath,
                GoldenSetPath,
                LocatorOcrType,
                OcrSettingsId,
                Region?.SearchablePages,
                DiagnosticOutputMode,
                DiagnosticTopCandidateCount,
                ResolveSubprocesses);
            // SHA-256 over the UTF-8 payload, returned as 64 lowercase hex characters.
            var hash = SHA256.HashData(Encoding.UTF8.GetBytes(payload));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        /// <summary>
        /// Diagnostic failures are reported as warnings only; classification results are never
        /// affected.
        /// </summary>
        private void TryWriteDiagnostics(
            SelectionList.SelectionListCatalogSnapshot catalog,
            List<SelectionListLocatorResult> results,
            IProgress<ProgressMessage> progress,
            int processId)
        {
            // Nothing is written when diagnostics are off or no document passed the file filter.
            if (DiagnosticOutputMode == SelectionList.SelectionListDiagnosticOutputMode.None
                || results.Count == 0)
            {
                return;
            }
            // Inside an active run the results are collected and written by the run, not here.
            if (_diagnosticRun != null)
            {
                _diagnosticRun.Add(catalog, results);
                return;
            }

            try
            {
                // A blank output directory is turned into an exception so it is reported through
                // the same warning path as write errors.
                var projectDiagnosticPath = ResolveProjectPath(DiagnosticOutputDirectory);
                if (string.IsNullOrWhiteSpace(projectDiagnosticPath))
                    throw new InvalidDataException("DiagnosticOutputDirectory is empty.");

                SelectionList.SelectionListDiagnostics.Write(
                    projectDiagnosticPath,
                    DiagnosticOutputMode,
                    Id,
                    catalog,
                    results);
            }
            catch (Exception ex)
            {
                progress?.Report(new ProgressMessage(
                    $"Selection list diagnostic output failed; classification continued: {ex.Message}",
                    processId,
                    ProgressTypes.WARNING));
            }
        }

        /// <summary>
        /// Creates the 20 output fields in a fixed order with deterministic Ids, so Ids stay the
        /// same across constructions and loads.
        /// </summary>
        private static List<ILocatorField> CreateFields()
        {
            return new[]
            {
                "CatalogId", "CatalogVersion", "ProcessKey", "ProcessCode", "ProcessTitle",
                "ProcessPath", "SuggestedProcessKey", "SuggestedProcessTitle", "SelectionListId",
                "SelectionListTitle", "Actor", "ValuationRuleId", "ValuationAction", "RetentionPeriod",
                "RetentionTrigger", "ValuationRaw", "ValuationStatus", "DecisionStatus", "Confidence",
                "ScoreMargin"
            }.Select((name, index) => (ILocatorField)new SelectionListLocatorField
            {
                // The last Guid group is the one-based index padded to 12 digits: index 0 gives
                // "000000000001", index 19 gives "000000000020".
                Id = Guid.Parse($"33290000-51ec-4a70-9000-{(index + 1):000000000000}"),
                Name = name
            }).ToList();
        }

        private static void Append(XmlDocument xml, XmlElement parent, string name, string value)
        {
            var element = xml.CreateElement(name);
            // Null settings are saved as empty elements so the element is always present.
            element.InnerText = value ?? string.Empty;
            parent.AppendChild(element);
        }

        /// <summary>
        /// A cache entry; it is only used while both hashes equal the current catalog digest and
        /// settings hash.
        /// </summary>
        private sealed record CachedSelectionResult(
            string CatalogSha256,
            string ConfigurationHash,
            SelectionListLocatorResult Result);
    }
}
