/*
 * Lets a user edit a selection-list locator's settings and run it on test documents, comparing
 * each output with an optional golden set. Most bound properties write straight through to the
 * locator settings and raise a change notification. Both run paths follow the same steps: load
 * cached OCR results, execute the locator, pair its first result with a golden row, rebuild the
 * summary text, and complete a diagnostic run opened beforehand. Commands fill paths from file
 * dialogs, validate the catalog files and generate a random feature hash key.
 * `SelectionListDesignerResult` turns one actual/golden pair into flat columns for display.
 */
namespace SolveRia;

using CECommon;
using System.IO;
using System.Windows;
using VeltaRio;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using VeltaRio.Settings.ExtractionTypes.SelectionList;
using CEImport.Settings;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

/// <summary>
/// View model for a `SelectionListLocator`; `Settings` casts the base `Locator`, so the constructor
/// and every pass-through property need that concrete type.
/// </summary>
public sealed class SelectionListLocatorViewModel : BaseLocatorViewModel
{
  /// <summary>
  /// Rows shown after a run, one per executed document; both run methods clear it before adding
  /// rows.
  /// </summary>
  public RadObservableCollection<SelectionListDesignerResult> Results { get; } = [];

  /// <summary>
  /// Reads `Settings` here, so a locator of another type fails with an `InvalidCastException`
  /// during construction.
  /// </summary>
  public SelectionListLocatorViewModel(BaseLocator locator)
    : base(locator) =>
    RecognitionSettingsVm = new ProfileStringSelectViewModel(
      "Ocr Settings",
      ProfilesCollection.OcrSettingsProfiles,
      Settings.OcrSettings,
      typeof(OcrSettingsViewModel),
      Locator,
      this);

  /// <summary>
  /// Casts on every read rather than caching, so it always reflects the current `Locator`.
  /// </summary>
  public SelectionListLocator Settings => (SelectionListLocator)Locator;

  public ProfileStringSelectViewModel RecognitionSettingsVm { get; }

  /// <summary>
  /// Each pass-through setter below writes to `Settings` first and then notifies; it runs no
  /// equality check, so the notification fires even when the value is unchanged.
  /// </summary>
  public CECommon.Interfaces.LocatorOcrTypes LocatorOcrType
  {
    get => Settings.LocatorOcrType;
    set { Settings.LocatorOcrType = value; OnPropertyChanged(nameof(LocatorOcrType)); }
  }

  public string CatalogPath
  {
    get => Settings.CatalogPath;
    set { Settings.CatalogPath = value; OnPropertyChanged(nameof(CatalogPath)); }
  }

  public Guid CandidateTypesScriptLocatorId
  {
    get => Settings.CandidateTypesScriptLocatorId;
    set { Settings.CandidateTypesScriptLocatorId = value; OnPropertyChanged(nameof(CandidateTypesScriptLocatorId)); }
  }

  /// <summary>
  /// Options for the candidate-type script picker. `Guid.Empty` comes first and means no script.
  /// Script locators follow, sorted by name ignoring case: scripts "b" and "A" give None, A, b. The
  /// list is rebuilt on every enumeration.
  /// </summary>
  public IEnumerable<KeyValuePair<Guid, string>> CandidateTypesScriptLocators
  {
    get
    {
      yield return new KeyValuePair<Guid, string>(Guid.Empty, "(None - all types)");

      foreach (ScriptLocator script in LocatorsCollection.ScriptLocators
        .OfType<ScriptLocator>()
        .OrderBy(script => script.Name, StringComparer.OrdinalIgnoreCase))
      {
        yield return new KeyValuePair<Guid, string>(script.Id, script.Name);
      }

      // A stored id that matches no script locator still gets an entry, so the picker can show the
      // current value instead of an empty selection.
      if (Settings.CandidateTypesScriptLocatorId != Guid.Empty &&
          !LocatorsCollection.ScriptLocators.OfType<ScriptLocator>().Any(script => script.Id == Settings.CandidateTypesScriptLocatorId))
      {
        yield return new KeyValuePair<Guid, string>(
          Settings.CandidateTypesScriptLocatorId,
          "(Missing script locator - select another)");
      }
    }
  }

  public bool ResolveSubprocesses
  {
    get => Settings.ResolveSubprocesses;
    set { Settings.ResolveSubprocesses = value; OnPropertyChanged(nameof(ResolveSubprocesses)); }
  }

  public string PreselectionPath
  {
    get => Settings.PreselectionPath;
    set { Settings.PreselectionPath = value; OnPropertyChanged(nameof(PreselectionPath)); }
  }

  public string GoldenSetPath
  {
    get => Settings.GoldenSetPath;
    set { Settings.GoldenSetPath = value; OnPropertyChanged(nameof(GoldenSetPath)); }
  }

  public string GoldenSetTypeFilterRegex
  {
    get => Settings.GoldenSetTypeFilterRegex;
    set { Settings.GoldenSetTypeFilterRegex = value; OnPropertyChanged(nameof(GoldenSetTypeFilterRegex)); }
  }

  public IEnumerable<KeyValuePair<string, string>> DiagnosticModes =>
    EnumHelper.GetAllValuesAndDescriptions<SelectionListDiagnosticOutputMode>();

  public SelectionListDiagnosticOutputMode DiagnosticOutputMode
  {
    get => Settings.DiagnosticOutputMode;
    set { Settings.DiagnosticOutputMode = value; OnPropertyChanged(nameof(DiagnosticOutputMode)); }
  }

  public string DiagnosticOutputDirectory
  {
    get => Settings.DiagnosticOutputDirectory;
    set { Settings.DiagnosticOutputDirectory = value; OnPropertyChanged(nameof(DiagnosticOutputDirectory)); }
  }

  public int DiagnosticTopCandidateCount
  {
    get => Settings.DiagnosticTopCandidateCount;
    set { Settings.DiagnosticTopCandidateCount = value; OnPropertyChanged(nameof(DiagnosticTopCandidateCount)); }
  }

  public string DiagnosticFeatureHashKey
  {
    get => Settings.DiagnosticFeatureHashKey;
    set { Settings.DiagnosticFeatureHashKey = value; OnPropertyChanged(nameof(DiagnosticFeatureHashKey)); }
  }

  public int DiagnosticFeatureBucketCount
  {
    get => Settings.DiagnosticFeatureBucketCount;
    set { Settings.DiagnosticFeatureBucketCount = value; OnPropertyChanged(nameof(DiagnosticFeatureBucketCount)); }
  }

  /// <summary>
  /// Unlike its neighbours, this one maps to `Settings.Region`, not to a top-level setting.
  /// </summary>
  public string SearchablePages
  {
    get => Settings.Region.SearchablePages;
    set { Settings.Region.SearchablePages = value; OnPropertyChanged(nameof(SearchablePages)); }
  }

  /// <summary>
  /// Set only by `ValidateCatalog`, as either a "Valid:" or an "Invalid:" line.
  /// </summary>
  public string CatalogValidation
  {
    get => _catalogValidation;
    private set { _catalogValidation = value; OnPropertyChanged(nameof(CatalogValidation)); }
  }
  private string _catalogValidation;

  /// <summary>
  /// Written by `UpdateSummary` and then extended by the run methods with filter counts and the
  /// diagnostic log path.
  /// </summary>
  public string EvaluationSummary
  {
    get => _evaluationSummary;
    private set { _evaluationSummary = value; OnPropertyChanged(nameof(EvaluationSummary)); }
  }
  private string _evaluationSummary;

  /// <summary>
  /// Each command is created on first read and cached in its backing field; all of them are always
  /// executable.
  /// </summary>
  public DelegateCommand BrowseCatalogCommand =>
    _browseCatalogCommand ??= new DelegateCommand(_ => BrowseJson(value => CatalogPath = value), _ => true);
  private DelegateCommand _browseCatalogCommand;

  public DelegateCommand BrowsePreselectionCommand =>
    _browsePreselectionCommand ??= new DelegateCommand(_ => BrowseJson(value => PreselectionPath = value), _ => true);
  private DelegateCommand _browsePreselectionCommand;

  public DelegateCommand BrowseGoldenSetCommand =>
    _browseGoldenSetCommand ??= new DelegateCommand(_ => BrowseCsv(value => GoldenSetPath = value), _ => true);
  private DelegateCommand _browseGoldenSetCommand;

  public DelegateCommand BrowseDiagnosticsCommand =>
    _browseDiagnosticsCommand ??= new DelegateCommand(_ => BrowseFolder(value => DiagnosticOutputDirectory = value), _ => true);
  private DelegateCommand _browseDiagnosticsCommand;

  public DelegateCommand ValidateCatalogCommand =>
    _validateCatalogCommand ??= new DelegateCommand(_ => ValidateCatalog(), _ => true);
  private DelegateCommand _validateCatalogCommand;

  /// <summary>
  /// Replaces any existing key with 32 bytes from the cryptographic RNG, formatted as 64 lowercase
  /// hex characters.
  /// </summary>
  public DelegateCommand GenerateFeatureHashKeyCommand =>
    _generateFeatureHashKeyCommand ??= new DelegateCommand(
      _ => DiagnosticFeatureHashKey = Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(32)).ToLowerInvariant(),
      _ => true);
  private DelegateCommand _generateFeatureHashKeyCommand;

  public Visibility PerformOcrVisibility => Visibility.Visible;

  /// <summary>
  /// Single-file test. It creates `cts` here and disposes it in `finally`, and `IsBusy` is cleared
  /// there whatever the outcome. Any exception, including a failed validation, closes the progress
  /// window and appears as a popup instead of propagating.
  /// </summary>
  protected override void ProcessTestFile()
  {
    cts = new System.Threading.CancellationTokenSource();
    try
    {
      CECommon.Structures.ConsoleProgress<CECommon.Structures.ProgressMessage> testProgress = new(SendMessage);
      List<CECommon.Structures.OcrResult> ocrCache = OcrResultHandler.LoadOcrResults(TestFileName, UseExistingRecogFiles);
      // The initializer assigns into the existing `Media[0]`, so the constructor must already have
      // created that entry.
      CECommon.Structures.WorkflowDocument document = new(Path.GetFileName(TestFileName), TestFileName)
      {
        Media =
        {
          [0] =
          {
            OcrResults = ocrCache
          }
        }
      };

      var stopWatch = System.Diagnostics.Stopwatch.StartNew();
      InitializeProgressWindow(true, "Executing selection list locator ...");

      // Runs before the golden set and diagnostic run are loaded, so invalid settings stop the
      // test before any file is read. All error strings are joined one per line into the exception
      // message.
      List<CECommon.Interfaces.ValidateResult> validateResults = Locator.Validate();
      if (validateResults.Count > 0)
      {
        throw new InvalidDataException(string.Join(Environment.NewLine, validateResults.Select(value => value.ErrString)));
      }

      // Both are null when no golden set path is set; `goldenSet?.Find` below then yields no
      // golden row.
      SelectionListGoldenSet goldenSet = LoadGoldenSet();
      string goldenSetHash = GoldenSetHash();
      using SelectionListDiagnosticRun run = Settings.BeginDiagnosticRun();

      Locator.Execute(
        null,
        [document],
        0,
        testProgress,
        cts.Token);

      OcrResultHandler.StoreOcrResults(document);
      Results.Clear();
      // Only the first `SelectionListLocatorResult` counts; with none, `Results` stays empty and
      // the summary reports 0 documents.
      SelectionListLocatorResult actual = Settings.Results.OfType<SelectionListLocatorResult>().FirstOrDefault();
      if (actual != null)
      {
        Results.Add(ToDesignerResult(actual, goldenSet?.Find(actual.FileName, null)));
      }

      UpdateSummary();
      // Reports 1 document, 0 filtered out and no filter regex, because this path never applies
      // the golden-set type filter.
      var diagnosticLogPath = run.Complete(goldenSet, 1, 0, null, goldenSetHash);
      if (diagnosticLogPath is not null)
      {
        EvaluationSummary = $"{EvaluationSummary} Diagnostics: {diagnosticLogPath}";
      }

      // `Dispatcher.Invoke` runs `Close` on the window's own thread.
      progWindow?.Dispatcher.Invoke(progWindow.Close);
      // Elapsed milliseconds divided by 1000f give seconds, for example 2500 ms shows as 2.5.
      CECommonUI.MessageHandler.SendPopupMessage(
        Properties.Resources.Message_TestCompleted_Title,
        string.Format(Properties.Resources.Message_TestCompleted, stopWatch.ElapsedMilliseconds / 1000f));
    }
    catch (Exception ex)
    {
      progWindow?.Dispatcher.Invoke(progWindow.Close);
      CECommonUI.MessageHandler.SendPopupError(
        Properties.Resources.Message_Error_ProcessingFile_Title,
        ex.Message);
    }
    finally
    {
      cts.Dispose();
      IsBusy = false;
    }
  }

  /// <summary>
  /// Batch test over the selected documents. It uses `cts` and `progWindow` without creating them,
  /// so the caller must set both first. Cancellation and errors are not caught here.
  /// </summary>
  protected override string ProcessLocatorMulti(IProgress<CECommon.Structures.ProgressMessage> progress)
  {
    Results.Clear();
    EvaluationSummary = string.Empty;
    SelectionListGoldenSet goldenSet = LoadGoldenSet();
    string goldenSetHash = GoldenSetHash();
    // Documents are kept only when `Includes` accepts their name; `IsEnabled` decides which count
    // message is shown.
    SelectionListTestFilter typeFilter = new(goldenSet, GoldenSetTypeFilterRegex);
    List<TestDocument> selectedDocuments = TestDocumentsViewModel.Instance.Documents
      .Where(document => document.IsSelected)
      .ToList();
    List<TestDocument> testDocuments = selectedDocuments
      .Where(document => typeFilter.Includes(document.Name, null))
      .ToList();
    using SelectionListDiagnosticRun run = Settings.BeginDiagnosticRun();

    // When nothing runs, every selected document is reported as filtered out and the diagnostic
    // run is still completed, so a log can exist for an empty run.
    if (testDocuments.Count == 0)
    {
      EvaluationSummary = typeFilter.IsEnabled
        ? $"0/{selectedDocuments.Count} geselecteerde testdocumenten voldoen aan de goldenset-typefilter; geen documenten uitgevoerd."
        : "Geen testdocumenten geselecteerd; geen documenten uitgevoerd.";
      run.Complete(goldenSet, selectedDocuments.Count, selectedDocuments.Count, GoldenSetTypeFilterRegex, goldenSetHash);
      return EvaluationSummary;
    }

    for (int i = 0; i < testDocuments.Count; i++)
    {
      // Cancellation is checked only between documents; a document already in `Execute` continues
      // until the locator itself observes the token.
      cts.Token.ThrowIfCancellationRequested();
      TestDocument document = testDocuments[i];
      // Progress uses one-based positions: the first of 3 documents shows 1/3.
      progWindow.UpdateProgress(string.Format(Properties.Resources.LocatorView_ProcessingDocument, i + 1, testDocuments.Count, document.Name), i + 1, testDocuments.Count);

      List<CECommon.Structures.OcrResult> ocrCache = OcrResultHandler.LoadOcrResults(document.FullName, UseExistingRecogFiles);
      CECommon.Structures.WorkflowDocument workflowDocument = new(Path.GetFileName(document.FullName), document.FullName)
      {
        Media =
        {
          [0] =
          {
            OcrResults = ocrCache
          }
        }
      };

      Locator.Execute(
        null,
        [workflowDocument],
        0,
        progress,
        cts.Token);

      OcrResultHandler.StoreOcrResults(workflowDocument);
      // A missing result is replaced by an `Unmatched` placeholder, so every executed document
      // gets a row and takes part in the evaluation.
      SelectionListLocatorResult actual = Settings.Results.OfType<SelectionListLocatorResult>().FirstOrDefault() ??
        new SelectionListLocatorResult
        {
          FileNameFull = document.FullName,
          Document = workflowDocument,
          DecisionStatus = SelectionListDecisionStatus.Unmatched
        };

      Results.Add(ToDesignerResult(actual, goldenSet?.Find(actual.FileName, null)));
    }

    UpdateSummary();
    if (typeFilter.IsEnabled)
    {
      // Prefixes the counts, for example 7/10 when three selected documents failed the filter.
      EvaluationSummary = $"Goldenset-typefilter: {testDocuments.Count}/{selectedDocuments.Count} geselecteerde testdocumenten uitgevoerd. {EvaluationSummary}";
    }
    // The filtered-out count is selected minus executed: 10 − 7 = 3.
    var finalDiagnosticLogPath = run.Complete(
      goldenSet,
      selectedDocuments.Count,
      selectedDocuments.Count - testDocuments.Count,
      GoldenSetTypeFilterRegex,
      goldenSetHash);
    if (finalDiagnosticLogPath is not null)
    {
      EvaluationSummary = $"{EvaluationSummary} Diagnostics: {finalDiagnosticLogPath}";
    }

    return EvaluationSummary;
  }

  /// <summary>
  /// Returns the SHA-256 of the golden set file as 64 lowercase hex characters, or null when no
  /// path is set. The whole file is read into memory, and a missing file throws.
  /// </summary>
  private string GoldenSetHash()
  {
    if (String.IsNullOrWhiteSpace(GoldenSetPath))
    {
      return null;
    }

    byte[] bytes = File.ReadAllBytes(Settings.ResolveProjectPath(GoldenSetPath));
    return Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(bytes)).ToLowerInvariant();
  }

  /// <summary>
  /// The catalog loads first because the golden set is parsed against it, so a golden set path also
  /// needs a loadable catalog path.
  /// </summary>
  private SelectionListGoldenSet LoadGoldenSet()
  {
    if (string.IsNullOrWhiteSpace(Settings.GoldenSetPath))
    {
      return null;
    }

    SelectionListCatalogSnapshot catalog = SelectionListCatalogLoader.Load(Settings.ResolveProjectPath(Settings.CatalogPath));
    return SelectionListGoldenSet.Load(Settings.ResolveProjectPath(Settings.GoldenSetPath), catalog.Catalog);
  }

  private static SelectionListDesignerResult ToDesignerResult(SelectionListLocatorResult actual, SelectionListGoldenRow golden) =>
    new()
    {
      Actual = actual,
      Golden = golden
    };

  /// <summary>
  /// Only rows that have a golden label are scored. If there are none, the summary gives the
  /// document count and says that no golden-set labels are linked.
  /// </summary>
  private void UpdateSummary()
  {
    List<SelectionListEvaluationRow> evaluationRows = Results
      .Where(result => result.Golden != null)
      .Select(result => new SelectionListEvaluationRow
      {
        Actual = result.Actual,
        Golden = result.Golden
      })
      .ToList();

    if (evaluationRows.Count == 0)
    {
      EvaluationSummary = $"{Results.Count} document(en); geen goldensetlabels gekoppeld.";
      return;
    }

    // `P1` formats a ratio as a percentage with one decimal in the current culture, for example
    // 0.8567 as about 85.7%.
    SelectionListEvaluationSummary summary = SelectionListEvaluationSummary.Calculate(evaluationRows);
    // Valuation and subprocess accuracy show "n.v.t." when no row of that kind exists, instead of
    // a percentage over zero rows.
    string valuationAccuracy = summary.ValuationCount == 0 ? "n.v.t." : summary.ValuationAccuracy.ToString("P1");
    string subprocessAccuracy = summary.SubprocessCount == 0
      ? "n.v.t."
      : $"{summary.SubprocessCorrectCount}/{summary.SubprocessCount} ({summary.SubprocessAccuracy:P1})";
    EvaluationSummary = $"Suggested correct (top-1)={summary.ProcessCorrectCount}/{summary.Count} ({summary.ProcessAccuracy:P1}); correct AutoMatch={summary.CorrectAutoMatchCount}/{summary.Count} ({summary.CorrectAutoMatchRate:P1}); AutoMatch precision={summary.AutoMatchPrecision:P1}; coverage={summary.AutoMatchCoverage:P1}; top-3={summary.TopThreeAccuracy:P1}; macro-F1={summary.MacroF1:P1}; valuation={valuationAccuracy}; subprocess={subprocessAccuracy}";
  }

  /// <summary>
  /// Loads the catalog and, when a path is set, the preselection. The preselection is checked
  /// against the catalog and its SHA-256. Any failure becomes an "Invalid:" message instead of
  /// propagating.
  /// </summary>
  private void ValidateCatalog()
  {
    try
    {
      SelectionListCatalogSnapshot snapshot = SelectionListCatalogLoader.Load(Settings.ResolveProjectPath(Settings.CatalogPath));
      SelectionListPreselectionSnapshot preselection = string.IsNullOrWhiteSpace(Settings.PreselectionPath)
        ? null
        : SelectionListPreselectionLoader.Load(
          Settings.ResolveProjectPath(Settings.PreselectionPath),
          snapshot.Catalog,
          snapshot.Sha256);
      string preselectionStatus = preselection is null ? "preselection uitgeschakeld" : $"preselection {preselection.Catalog.PreselectionId} {preselection.Catalog.PreselectionVersion}, {preselection.Catalog.Rules.Count} regels, SHA-256 {preselection.Sha256}";
      // Calibration details are appended only when the preselection file contains them.
      if (preselection?.Catalog.Calibration is not null)
      {
        preselectionStatus += $", calibration {preselection.Catalog.Calibration.ModelId} {preselection.Catalog.Calibration.ModelVersion}, {preselection.Catalog.Calibration.Profiles.Count} procesprofielen";
      }
      CatalogValidation = $"Valid: {snapshot.Catalog.CatalogId} {snapshot.Catalog.CatalogVersion}, {snapshot.Catalog.Processes.Count} processen, SHA-256 {snapshot.Sha256}; {preselectionStatus}";
    }
    catch (Exception ex)
    {
      CatalogValidation = $"Invalid: {ex.Message}";
    }
  }

  /// <summary>
  /// Each browse helper calls `apply` only when the dialog is confirmed, so cancelling leaves the
  /// setting unchanged.
  /// </summary>
  private static void BrowseJson(Action<string> apply)
  {
    CECommonUI.BrowseHandler fileDialog = new() { DefaultExtension = ".json", DefaultFilter = "JSON files (.json)|*.json" };
    if (fileDialog.OpenFileDialog())
    {
      apply(fileDialog.SelectedLocation);
    }
  }

  private static void BrowseCsv(Action<string> apply)
  {
    CECommonUI.BrowseHandler fileDialog = new() { DefaultExtension = ".csv", DefaultFilter = "CSV files (.csv)|*.csv" };
    if (fileDialog.OpenFileDialog())
    {
      apply(fileDialog.SelectedLocation);
    }
  }

  private static void BrowseFolder(Action<string> apply)
  {
    CECommonUI.BrowseHandler fileDialog = new();
    if (fileDialog.FolderBrowserDialog())
    {
      apply(fileDialog.SelectedLocation);
    }
  }
}

/// <summary>
/// Read-only grid row. Members taken from `Golden` return null when there is no golden row, while
/// members taken from `Actual` read it without a null check, so `Actual` must be set.
/// </summary>
public sealed class SelectionListDesignerResult
{
  public SelectionListLocatorResult Actual { get; init; }
  public SelectionListGoldenRow Golden { get; init; }

  public string FileName => Actual.FileName;
  public string ExpectedProcessKey => Golden?.ExpectedProcessKey;
  public string ActualProcessKey => Actual.ProcessKey;
  public string SuggestedProcessKey => Actual.SuggestedProcessKey;
  public string SuggestedProcessKey2 => Actual.SuggestedProcessKey2;
  public string SuggestedProcessKey3 => Actual.SuggestedProcessKey3;
  public string TopThreeValuationRaw => Actual.TopThreeValuationRaw;
  public string SuggestedValuationRaw => Actual.SuggestedValuationRaw;
  public string SuggestedValuationStatus => Actual.SuggestedValuationStatus?.ToString();
  public string TopThreeValuationStatus => Actual.TopThreeValuationStatus.ToString();
  public string ExpectedValuationRuleId => Golden?.ExpectedValuationRuleId;
  public string ActualValuationRuleId => Actual.ValuationRuleId;
  public string ActualValuationRuleIds => Actual.ValuationRuleIds;
  public string SubprocessNames => Actual.SubprocessNames;
  /// <summary>
  /// Joins the expected keys with "; ", so ["A", "B"] shows as "A; B".
  /// </summary>
  public string ExpectedSubprocessKeys => Golden == null ? null : string.Join("; ", Golden.ExpectedSubprocessKeys);
  public string SubprocessStatus => Actual.SubprocessStatus.ToString();
  public string ValuationRaw => Actual.ValuationRaw;
  public string DecisionStatus => Actual.DecisionStatus.ToString();
  public string ValuationStatus => Actual.ValuationStatus.ToString();
  public double Confidence => Actual.Confidence;
  public double ScoreMargin => Actual.ScoreMargin;
  /// <summary>
  /// Null without a golden row. Otherwise it builds the same evaluation row that `UpdateSummary`
  /// scores, so the grid and the summary agree on correctness.
  /// </summary>
  public bool? IsCorrect => Golden == null ? null : new SelectionListEvaluationRow { Actual = Actual, Golden = Golden }.IsCorrect;
}
