/*
 * Configures a selection-list model locator and drives its long-running tasks: testing selected
 * documents against a cached model, exporting golden-labelled documents into the model's dataset
 * store, splitting a golden-set CSV, exporting diagnostics, and calibrating, validating,
 * activating or rolling back a fusion policy with a linked classifier. Every long task goes
 * through RunOperation, which sets IsBusy, creates the cancellation source, runs the work on a
 * thread-pool thread and refreshes which commands can execute. EvaluateFiles fills shared fields
 * (fusionEvaluationRows, fusionTrainingHashes, fusionTrainingGroups, fusionClassifierVotes,
 * diagnosticsRun). FusionOperation and the diagnostics export read those fields afterwards, so
 * calibration and validation depend on a formal EvaluateFiles run earlier in the same operation.
 * Changes to UI collections made from background work go through the application dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using SolveRia.Settings.GridUIVms;

using Telerik.Windows.Controls;
using Telerik.Windows.Data;

using CECommon.Structures;
using CECommon.Interfaces;

using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using VeltaRio.Settings.ExtractionTypes.SelectionList;
using VeltaRio.Settings.ExtractionTypes.RegionTypes;

using CECommon;

using System.Windows;
using CEClassifierBuilder;
using CESelectionListBuilder;
using CESelectionListModel;
using System.Windows.Threading;
using VeltaRio.Settings.ExtractionTypes.RegionTypes.ModeSpecific;

namespace SolveRia
{
  public sealed partial class SelectionListModelLocatorViewModel : BaseLocatorViewModel
  {
    /// <summary>
    /// Holds the classifier votes from the most recent EvaluateFiles run, or null when no
    /// classifier was linked. EnsureIndependentBertEvaluation reads its TrainingStateJson.
    /// </summary>
    private OnnxClassifierVotes fusionClassifierVotes;
    /// <summary>
    /// Linking or unlinking also raises IsClassifierLinked and re-queries the fusion commands,
    /// because every fusion command's CanExecute depends on the link.
    /// </summary>
    public System.Guid ClassifierLocatorId { get { return Settings.ClassifierLocatorId; } set { Settings.ClassifierLocatorId = value; Changed(nameof(ClassifierLocatorId)); OnPropertyChanged(nameof(IsClassifierLinked)); RefreshFusionCommands(); } }
    public bool IsClassifierLinked => ClassifierLocatorId != System.Guid.Empty;
    /// <summary>
    /// Lists an empty Guid first as the unlinked option, then the classifier locators sorted by
    /// name ignoring case. If the stored id is set but Settings.ClassifierLocator resolves to null,
    /// a placeholder entry is added so the current selection can still be displayed.
    /// </summary>
    public IEnumerable<KeyValuePair<System.Guid,string>> ClassifierLocators { get { yield return new(System.Guid.Empty,"(None - use this model independently)"); foreach (var locator in LocatorsCollection.AllItems.OfType<OnnxClassifierLocator>().OrderBy(l => l.Name,StringComparer.OrdinalIgnoreCase)) yield return new(locator.Id,locator.Name); if (IsClassifierLinked && Settings.ClassifierLocator is null) yield return new(ClassifierLocatorId,"(Missing classifier locator)"); } }
    /// <summary>
    /// Created lazily by their properties; RefreshFusionCommands uses null-conditional calls, so it
    /// only invalidates commands that have already been created.
    /// </summary>
    private DelegateCommand calibrateFusionCommand, validateFusionCommand, activateFusionCommand, activateFusionSuggestionsCommand, rollbackFusionCommand;
    /// <summary>
    /// Each fusion command passes a fixed command string to FusionOperation and is enabled only
    /// while idle and linked to a classifier.
    /// </summary>
    public DelegateCommand CalibrateFusionCommand => calibrateFusionCommand ?? (calibrateFusionCommand=new DelegateCommand(async _=>await FusionOperation("calibrate"),_=>!IsBusy&&IsClassifierLinked));
    public DelegateCommand ValidateFusionCommand => validateFusionCommand ?? (validateFusionCommand=new DelegateCommand(async _=>await FusionOperation("validate"),_=>!IsBusy&&IsClassifierLinked));
    public DelegateCommand ActivateFusionCommand => activateFusionCommand ?? (activateFusionCommand=new DelegateCommand(async _=>await FusionOperation("activate"),_=>!IsBusy&&IsClassifierLinked));
    public DelegateCommand ActivateFusionSuggestionsCommand => activateFusionSuggestionsCommand ?? (activateFusionSuggestionsCommand = new DelegateCommand(async _ => await FusionOperation("activate-suggestions"), _ => !IsBusy && IsClassifierLinked));
    public DelegateCommand RollbackFusionCommand => rollbackFusionCommand ?? (rollbackFusionCommand=new DelegateCommand(async _=>await FusionOperation("rollback"),_=>!IsBusy&&IsClassifierLinked));
    private void RefreshFusionCommands() { calibrateFusionCommand?.InvalidateCanExecute(); validateFusionCommand?.InvalidateCanExecute(); activateFusionCommand?.InvalidateCanExecute(); rollbackFusionCommand?.InvalidateCanExecute(); activateFusionSuggestionsCommand?.InvalidateCanExecute(); }
    /// <summary>
    /// The three commands activate-suggestions, activate and rollback only call
    /// BertFusionCalibration for the model root and current binding and then set a summary.
    /// calibrate and validate run a formal evaluation of the selected documents, check that they
    /// are independent of both models' training data, build one observation per document and save
    /// the result.
    /// </summary>
    private async Task FusionOperation(string command)
    {
      // RunOperation also refuses to start while busy; returning here additionally skips reading
      // the document selection.
      if (IsBusy) return;
      // The selection is captured when the command starts, so changes made while the work runs do
      // not affect it.
      var input=InputDocuments();
      await RunOperation(token=>
      {
        var root=Settings.ResolvePath(ModelRoot);
        // The binding captured here is compared again after evaluation to detect that a model or
        // its text preparation changed in the meantime.
        var pair=Settings.CurrentClassifierBinding();
        if(command=="activate-suggestions") {
          BertFusionCalibration.ActivateSuggestions(root,pair);
          EvaluationSummary="The combination with confirmed development improvement is active for suggestions only. Automatic acceptance remains disabled for this policy.";
          return;
        }
        if(command=="activate") {
          BertFusionCalibration.Activate(root,pair); EvaluationSummary="The certified combination is active. Both standalone models retain their own versions and settings."; return;
        }
        if(command=="rollback") {
          BertFusionCalibration.Rollback(root,pair); EvaluationSummary="The previous fusion policy for this model pair is active."; return;
        }
        // A candidate-types script would narrow the candidate population, so calibrate and
        // validate refuse when one is set. The activation paths have already returned above and
        // are not affected.
        if(Settings.CandidateTypesScriptLocatorId!=System.Guid.Empty)
          throw new InvalidOperationException("Combination certification requires an unfiltered candidate population. Candidate-script results remain review-only.");
        // formal=true makes EvaluateFiles verify the manifest, collect calibration hashes and
        // groups, and skip filling Results and the evaluation summary. Its rows are collected in
        // fusionEvaluationRows instead.
        EvaluateFiles(input.Item1,input.Item2,true,new ConsoleProgress<ProgressMessage>(SendMessage),token,true);
        // An empty run is rejected, as is any row that lacks a golden label or fusion data.
        if(fusionEvaluationRows.Count==0||fusionEvaluationRows.Any(r=>!r.IsLabelled||r.Actual.Fusion==null)) throw new InvalidDataException("Select independent documents with a golden label for every selected document.");
        // Each result's recorded PairId and a freshly read binding must both still match the pair
        // captured before evaluation.
        if(fusionEvaluationRows.Any(r=>r.Actual.Fusion.Binding.PairId!=pair.PairId)|| Settings.CurrentClassifierBinding().PairId!=pair.PairId) throw new InvalidDataException("A model or its text preparation changed during evaluation. Run again with fixed model versions.");
        // The expected label is mapped to the exact casing used in pair.Labels by a
        // case-insensitive match, and is kept unchanged if none matches. For example, an expected
        // "invoice" becomes "Invoice" when the pair lists "Invoice".
        var rows=fusionEvaluationRows.Select(r=>new FusionObservation(r.Actual.Fusion.DocumentFingerprint,r.Actual.Fusion.BertTextHash,r.Golden.GroupId,pair.Labels.FirstOrDefault(l=>l.Equals(r.Expected,StringComparison.OrdinalIgnoreCase))??r.Expected,r.Actual.Fusion.Evidence)).ToArray();
        EnsureIndependentBertEvaluation(rows);
        // fusionTrainingHashes holds manifest training hashes plus calibration hashes.
        // fusionTrainingGroups holds training and calibration groups; both are read from the
        // manifest only in formal mode. A blank GroupId never matches a group.
        if(rows.Any(r=>fusionTrainingHashes.Contains(r.Id)||(!string.IsNullOrWhiteSpace(r.GroupId)&&fusionTrainingGroups.Contains(r.GroupId)))) throw new InvalidDataException("Selected documents were used to train the SelectionList model.");
        // This is the last cancellation point before files are written under the model root.
        token.ThrowIfCancellationRequested();
        // SaveCalibration writes candidate.json into the pair's policy folder, and the file is
        // then read back to report its development evidence and BERT weight.
        if(command=="calibrate"){BertFusionCalibration.SaveCalibration(root,pair,rows);
          var candidate=ModelJson.Read<BertFusionPolicy>(System.IO.Path.Combine(BertFusionPolicy.Folder(root,pair.PairId),"candidate.json"));
          var ev=candidate.DevelopmentEvidence;
          EvaluationSummary=ev.Approved
            ? $"Development improvement confirmed: {ev.Selection.Improved} improved, {ev.Selection.Worsened} worsened; BERT weight={candidate.Binding.Recipe.BertWeight:P0}. Activate calibrated suggestions to use it for review. Automatic acceptance still requires a fresh independent test and certification."
            : "No confirmed development improvement ("+ev.Reason+"). The base ranking is retained. No standalone model was trained or changed.";
        }
        else{
        // Validation saves its statistics and reports them. No policy is activated here;
        // activation needs one of the separate commands.
        var validation=BertFusionCalibration.SaveValidation(root,pair,rows);
        EvaluationSummary=$"Fusion validation: {validation.Accepted}/{validation.IndependentObservations} independent observations accepted; {validation.Errors} errors; error upper bound {validation.ErrorUpperBound:P2}; certified={validation.Certified}. "
          +$"Base correct={validation.BaseCorrect}; BERT correct={validation.BertCorrect}; combined correct={validation.CombinedCorrect}; "
          +$"improved={validation.Improved}; worsened={validation.Worsened}. Activation remains manual.";
        }
        // Because formal evaluation does not populate Results, the grid is replaced on the UI
        // thread with the evaluated fusion rows only.
        System.Windows.Application.Current.Dispatcher.Invoke(()=>{Results.Clear();foreach(var r in fusionEvaluationRows)Results.Add(r);});
      },"Evaluating classifier combination ...",m=>EvaluationSummary=m);
    }
    /// <summary>
    /// Proves the selected documents were not used to train the linked classifier. The vote
    /// training state must be present; any row whose BertTextHash appears in appliedDocumentIds is
    /// rejected. Then every designer-import.json under the classifier's data/incoming folder is
    /// read to find the group ids of those trained hashes, and rows sharing such a group are
    /// rejected. Without an incoming folder, only the hash check applies.
    /// </summary>
    private void EnsureIndependentBertEvaluation(IReadOnlyList<FusionObservation> rows)
    {
      if(string.IsNullOrWhiteSpace(fusionClassifierVotes.TrainingStateJson))throw new InvalidDataException("This BERT model has no verifiable training-document history. Its predictions can be observed, but this workflow cannot calibrate or certify its contribution to the combination.");
      using var state=System.Text.Json.JsonDocument.Parse(fusionClassifierVotes.TrainingStateJson);
      // The state must contain an appliedDocumentIds array, because GetProperty throws when the
      // property is absent. Ids are compared by ordinal, case-sensitive matching.
      var used=state.RootElement.GetProperty("appliedDocumentIds").EnumerateArray().Select(v=>v.GetString()).ToHashSet(StringComparer.Ordinal);
      if(rows.Any(r=>used.Contains(r.BertTextHash))) throw new InvalidDataException("Selected documents were already used by ClassBuilder. Choose an independent set outside both training datasets.");
      var incoming=System.IO.Path.Combine(Settings.ClassifierLocator.ResolvedModelFolder,"data","incoming");
      if(!Directory.Exists(incoming))return;
      // A file that deserializes to null contributes nothing. Only entries whose hash is in the
      // trained set and whose group id is not blank supply groups.
      var groups=Directory.EnumerateFiles(incoming,"designer-import.json",SearchOption.AllDirectories).SelectMany(file=>System.Text.Json.JsonSerializer.Deserialize<ClassifierImportMetadata[]>(File.ReadAllText(file),BuilderWorkspace.Json)??Array.Empty<ClassifierImportMetadata>()).Where(m=>used.Contains(m.Hash)&&!string.IsNullOrWhiteSpace(m.GroupId)).Select(m=>m.GroupId).ToHashSet(StringComparer.Ordinal);
      if(rows.Any(r=>!string.IsNullOrWhiteSpace(r.GroupId)&&groups.Contains(r.GroupId)))throw new InvalidDataException("An evaluation dossier/group already occurs in ClassBuilder's training data.");
    }
    /// <summary>
    /// Builds the OCR profile selector bound to Settings.OcrSettings, then loads the list of
    /// available model versions for the current root.
    /// </summary>
    public SelectionListModelLocatorViewModel(BaseLocator locator) : base(locator)
    {
      RecognitionSettingsVm = new ProfileStringSelectViewModel("Ocr Settings", CEImport.Settings.ProfilesCollection.OcrSettingsProfiles, Settings.OcrSettings, typeof(OcrSettingsViewModel), Locator, this);
      RefreshModelVersions();    
    }
    /// <summary>
    /// The base locator must be a SelectionListModelLocator; otherwise every access through this
    /// property throws InvalidCastException.
    /// </summary>
    public SelectionListModelLocator Settings => (SelectionListModelLocator)Locator;
    public ProfileStringSelectViewModel RecognitionSettingsVm { get; }
    public bool IsIdle => !IsBusy;
    /// <summary>
    /// Changing the root goes through Changed, so export and split availability is re-queried, and
    /// the version list is reloaded for the new root.
    /// </summary>
    public string ModelRoot { get => Settings.ModelRoot; set { Settings.ModelRoot=value; Changed(nameof(ModelRoot)); RefreshModelVersions(); } }
    public System.Guid CandidateTypesScriptLocatorId { get => Settings.CandidateTypesScriptLocatorId; set { Settings.CandidateTypesScriptLocatorId=value; Changed(nameof(CandidateTypesScriptLocatorId)); } }
    /// <summary>
    /// Same pattern as the classifier list: an empty Guid means all types. A stored script id with
    /// no matching ScriptLocator gets a placeholder entry so the stale selection stays visible.
    /// </summary>
    public IEnumerable<KeyValuePair<System.Guid,string>> CandidateTypesScriptLocators { get { yield return new(System.Guid.Empty,"(None - all types)"); foreach(var s in LocatorsCollection.ScriptLocators.OfType<ScriptLocator>().OrderBy(x=>x.Name,StringComparer.OrdinalIgnoreCase))yield return new(s.Id,s.Name); if(Settings.CandidateTypesScriptLocatorId!=System.Guid.Empty&&!LocatorsCollection.ScriptLocators.OfType<ScriptLocator>().Any(s=>s.Id==Settings.CandidateTypesScriptLocatorId))yield return new(Settings.CandidateTypesScriptLocatorId,"(Missing script locator - select another)"); } }
    public IReadOnlyList<KeyValuePair<string,string>> ModelVersions { get; private set; } = Array.Empty<KeyValuePair<string,string>>();
    public IReadOnlyList<KeyValuePair<PredictionMethod, string>> PredictionMethods { get; } = new[] { new KeyValuePair<PredictionMethod, string>(PredictionMethod.SvmOnly, "SVM only"), new KeyValuePair<PredictionMethod, string>(PredictionMethod.SvmCatalog, "SVM + catalog matching") };
    public IReadOnlyList<KeyValuePair<WorkProcessRecognitionMode,string>> WorkProcessRecognitionModes { get; } = new[]{new KeyValuePair<WorkProcessRecognitionMode,string>(WorkProcessRecognitionMode.Off,"Off"),new KeyValuePair<WorkProcessRecognitionMode,string>(WorkProcessRecognitionMode.Catalog,"Catalog (suggestions only)"),new KeyValuePair<WorkProcessRecognitionMode,string>(WorkProcessRecognitionMode.RankedCatalog,"Ranked catalog (suggestions only)")};
    public RadObservableCollection<SelectionListModelTestResult> Results { get; } = new RadObservableCollection<SelectionListModelTestResult>();
    /// <summary>
    /// Blank or whitespace values are ignored, so an emptied selection in the UI cannot erase the
    /// stored version.
    /// </summary>
    public string ModelVersion { get => Settings.ModelVersion; set { if(!string.IsNullOrWhiteSpace(value)) { Settings.ModelVersion=value; Changed(nameof(ModelVersion)); } } }
    public string ModelVersionsStatus { get; private set; }
    public string GoldenSetPath { get => Settings.GoldenSetPath; set { Settings.GoldenSetPath=value; Changed(nameof(GoldenSetPath)); } }
    /// <summary>
    /// Raises only OnPropertyChanged, not Changed; the regex is read only when a test run builds
    /// its filter.
    /// </summary>
    public string GoldenSetTypeFilterRegex { get => Settings.GoldenSetTypeFilterRegex; set { Settings.GoldenSetTypeFilterRegex=value; OnPropertyChanged(nameof(GoldenSetTypeFilterRegex)); } }
    public string ImportRole { get => Settings.ImportRole; set { Settings.ImportRole=value; Changed(nameof(ImportRole)); } }
    public string SearchablePages { get => Settings.Region.SearchablePages; set { Settings.Region.SearchablePages=value; Changed(nameof(SearchablePages)); } }
    public string[] ImportRoles => DatasetStore.Roles;
    private string summary;
    /// <summary>
    /// Also raises ImportSummaryVisibility, which collapses the summary panel while the text is
    /// null or empty.
    /// </summary>
    public string Summary { get => summary; private set { summary=value; OnPropertyChanged(nameof(Summary)); OnPropertyChanged(nameof(ImportSummaryVisibility)); } }
    public Visibility ImportSummaryVisibility => string.IsNullOrEmpty(Summary)?Visibility.Collapsed:Visibility.Visible;
    private string evaluationSummary;
    public string EvaluationSummary { get=>evaluationSummary; private set { evaluationSummary=value; OnPropertyChanged(nameof(EvaluationSummary)); } }
    /// <summary>
    /// Results that carry fusion data from the latest EvaluateFiles run; the list is cleared at the
    /// start of each run and read by FusionOperation.
    /// </summary>
    private readonly List<SelectionListModelTestResult> fusionEvaluationRows=new();
    /// <summary>
    /// Training hashes and groups gathered by the latest EvaluateFiles run; groups stay empty
    /// unless the run was formal.
    /// </summary>
    private string[] fusionTrainingHashes=Array.Empty<string>();
    private string[] fusionTrainingGroups=Array.Empty<string>();
    /// <summary>
    /// Set by EvaluateFiles and cleared by TestAsync; the diagnostics export is enabled only while
    /// this run exists and has a positive Count.
    /// </summary>
    private SelectionListModelDiagnostics diagnosticsRun;
    private DelegateCommand diagnosticsCommand;
    private string diagnosticsStatus;
    public string DiagnosticsStatus { get=>diagnosticsStatus; private set { diagnosticsStatus=value; OnPropertyChanged(nameof(DiagnosticsStatus)); } }
    public DelegateCommand ExportDiagnosticsCommand => diagnosticsCommand ?? (diagnosticsCommand=new DelegateCommand(async _=>
    {
      // The run is captured once, so the ZIP and the final document count both come from the same
      // instance.
      var run=diagnosticsRun;
      var browser=new CECommonUI.BrowseHandler{DefaultExtension="zip",DefaultFilter="Diagnostics ZIP|*.zip",DefaultFileName="selectionlist-diagnostics-"+DateTime.Now.ToString("yyyyMMdd-HHmmss")+".zip"};
      if(!browser.SaveFileDialog()) return;
      DiagnosticsStatus="Exporting diagnostics ...";
      // The success message is shown only when RunOperation reports success; errors and
      // cancellation write their own text to DiagnosticsStatus through the callback.
      if(await RunOperation(token=>run.WriteZip(browser.SelectedLocation,SelectionListModelDiagnostics.LoadLocalKey(),token),"Exporting diagnostics ...",m=>DiagnosticsStatus=m)) DiagnosticsStatus=$"Diagnostics exported: {run.Count} documents. The ZIP contains no document text, filenames or paths. You can share this ZIP for analysis.";
    },_=>!IsBusy&&diagnosticsRun?.Count>0));
    /// <summary>
    /// Hashes one newline-joined string of: model root, documents folder, text profile, import
    /// role, the sorted file list, a hash of the golden CSV bytes and the catalog hash. Any change
    /// to one of these gives a different identity; PrepareImport and ExportImport compare
    /// identities taken before and after validation. Each call re-reads the golden file and the
    /// catalog, so it throws if either is missing.
    /// </summary>
    private string ImportIdentity(System.ValueTuple<System.Collections.Generic.List<string>,string>? selected=null) { var input=selected??InputDocuments();return ModelJson.Hash(string.Join("\n",ModelRoot,input.Item2,Settings.TextProfile(false),ImportRole,string.Join("\n",input.Item1),ModelJson.Hash(File.ReadAllBytes(Settings.ResolvePath(GoldenSetPath))),LoadRootCatalog().Sha256)); }
    private DelegateCommand exportCommand;
    /// <summary>
    /// Clears the test summary so only the import outcome is shown during and after the export.
    /// </summary>
    public DelegateCommand ExportImportCommand => exportCommand ?? (exportCommand=new DelegateCommand(async _=>{
      EvaluationSummary=string.Empty;
      Summary="Checking and exporting selected documents ...";
      await RunOperation(ExportImport,"Checking and exporting selected documents ...",m=>Summary=m);
    },_=>!IsBusy));
    /// <summary>
    /// A new command object is created on every property read, so RefreshCommands cannot invalidate
    /// these browse commands.
    /// </summary>
    public DelegateCommand BrowseModelCommand => new DelegateCommand(_=>BrowseFolder(value=>ModelRoot=value),_=>!IsBusy);
    public DelegateCommand BrowseGoldenCommand => new DelegateCommand(_=>BrowseFile("CSV|*.csv",value=>GoldenSetPath=value),_=>!IsBusy);
    /// <summary>
    /// Share of golden rows, in percent, passed to SelectionListGoldenSplit.Create as the training
    /// portion; the default is 80.
    /// </summary>
    private int splitTrainingPercent = 80;
    public int SplitTrainingPercent { get => splitTrainingPercent; set { splitTrainingPercent=value; OnPropertyChanged(nameof(SplitTrainingPercent)); } }
    private bool splitCheckText;
    public bool SplitCheckText { get => splitCheckText; set { splitCheckText=value; OnPropertyChanged(nameof(SplitCheckText)); } }
    /// <summary>
    /// Folder of the last successful split. While it is null, the output panel is hidden and both
    /// Use split commands are disabled.
    /// </summary>
    private string splitOutput;
    public Visibility SplitOutputVisibility => splitOutput==null?Visibility.Collapsed:Visibility.Visible;
    private DelegateCommand splitCommand;
    /// <summary>
    /// Path, percentage and text-check flag are captured on the UI thread before the background
    /// work starts. The output folder name adds the first 8 hex characters of a new Guid to the
    /// timestamp, so two splits started in the same second still get different folders.
    /// </summary>
    public DelegateCommand SplitGoldenSetCommand=>splitCommand ?? (splitCommand=new DelegateCommand(async _=>{
      var browser=new CECommonUI.BrowseHandler();if(!browser.FolderBrowserDialog())return;
      var csv=GoldenSetPath;
      var percentage=SplitTrainingPercent;
      var checkText=SplitCheckText;
      // Document text is needed only for the optional content check; without it, an empty file
      // list and folder are passed along.
      var input=checkText?InputDocuments():(new List<string>(),string.Empty);
      var destination=System.IO.Path.Combine(browser.SelectedLocation,"goldenset-split-"+DateTime.Now.ToString("yyyyMMdd-HHmmss")+"-"+Guid.NewGuid().ToString("N")[..8]);
      Summary="Splitting the complete golden set CSV ...";
      SelectionListGoldenSplit.Plan plan=null;
      if(!await RunOperation(token=>{
        int count=0;
        // The reader exists only when the text check is on. Each read increments the progress
        // count against the number of selected documents and returns catalog-matcher text built
        // from the document's OCR pages.
        Func<SelectionListGoldenSplit.Document,string> contentReader=checkText?SelectionListGoldenSplit.DocumentReader(input.Item1,input.Item2,path=>{progWindow?.UpdateProgress("Checking document text: "+System.IO.Path.GetFileName(path),++count,input.Item1.Count);return CESelectionListModel.ModelCatalogMatcher.Text(ReadPages(path,token));}):null;
        var golden=Settings.ResolvePath(csv);
        // The import catalog is loaded only when the golden CSV uses named labels.
        plan=SelectionListGoldenSplit.Create(golden,percentage,token,contentReader,SelectionListGoldenSet.UsesNamedLabels(golden)?Settings.LoadImportCatalog().Catalog:null);
        plan.Write(destination,token);
      },"Splitting golden set ...",m=>Summary=m)) return;
      // Reached only after a successful split; RefreshCommands then enables the Use split commands
      // now that splitOutput is set.
      splitOutput=destination;OnPropertyChanged(nameof(SplitOutputVisibility));RefreshCommands();Summary="CSV files and report created in:\n"+destination+"\n\n"+plan.Summary;
    },_=>!IsBusy&&!string.IsNullOrWhiteSpace(GoldenSetPath)));
    private DelegateCommand useSplitTrainingCommand;public DelegateCommand UseSplitTrainingCommand=>useSplitTrainingCommand ?? (useSplitTrainingCommand=new DelegateCommand(_=>UseSplit("training"),_=>!IsBusy&&splitOutput!=null));
    private DelegateCommand useSplitTestCommand;public DelegateCommand UseSplitTestCommand=>useSplitTestCommand ?? (useSplitTestCommand=new DelegateCommand(_=>UseSplit("test"),_=>!IsBusy&&splitOutput!=null));
    /// <summary>
    /// Points the golden path at GoldenSet.training.csv or GoldenSet.test.csv in the split folder
    /// and sets the import role to the same name, so an export uses the matching role.
    /// </summary>
    private void UseSplit(string role) { GoldenSetPath=System.IO.Path.Combine(splitOutput,"GoldenSet."+role+".csv");ImportRole=role; }
    /// <summary>
    /// Used for settings that feed ImportIdentity or split availability; it re-queries the export
    /// and split commands after notifying.
    /// </summary>
    private void Changed(string property) { OnPropertyChanged(property); exportCommand?.InvalidateCanExecute();splitCommand?.InvalidateCanExecute(); }
    /// <summary>
    /// The value is written through the FormatLocator base view, and only an actual change is
    /// stored and notified. ShowRecogSettings is raised as well because it depends on this value.
    /// </summary>
    public LocatorOcrTypes LocatorOcrType { get => ((FormatLocator)Settings).LocatorOcrType; set { if (((FormatLocator)Settings).LocatorOcrType != value) { ((FormatLocator)Settings).LocatorOcrType = value; Changed(nameof(LocatorOcrType)); OnPropertyChanged(nameof(ShowRecogSettings)); } } }
    public override bool ShowRecogSettings => LocatorOcrType != LocatorOcrTypes.ReadCharactersUngroupedFromKnownRegion;
    /// <summary>
    /// Only notifies; no command's CanExecute depends on this flag.
    /// </summary>
    public bool EnableAutomaticAcceptance { get => Settings.EnableAutomaticAcceptance; set { Settings.EnableAutomaticAcceptance=value; OnPropertyChanged(nameof(EnableAutomaticAcceptance)); } }
    public PredictionMethod PredictionMethod { get => Settings.PredictionMethod; set { Settings.PredictionMethod = value; Changed(nameof(PredictionMethod)); } }
    public WorkProcessRecognitionMode WorkProcessRecognitionMode { get => Settings.WorkProcessRecognitionMode; set { Settings.WorkProcessRecognitionMode = value; Changed(nameof(WorkProcessRecognitionMode)); } }
    /// <summary>
    /// Called when RunOperation starts and ends, so every command whose CanExecute reads IsBusy or
    /// IsIdle is re-queried.
    /// </summary>
    private void RefreshCommands() { RefreshFusionCommands(); OnPropertyChanged(nameof(IsIdle));exportCommand?.InvalidateCanExecute();diagnosticsCommand?.InvalidateCanExecute();splitCommand?.InvalidateCanExecute();useSplitTrainingCommand?.InvalidateCanExecute();useSplitTestCommand?.InvalidateCanExecute(); }
    /// <summary>
    /// Returns false when already busy, cancelled or failed, and true only when the work completes.
    /// Failure text and cancellation text both go to reportError, and failures also raise an error
    /// popup. The finally block closes the progress window, disposes and clears the cancellation
    /// source, clears IsBusy and refreshes commands.
    /// </summary>
    private async Task<bool> RunOperation(Action<CancellationToken> work,string title,Action<string> reportError)
    {
      if(IsBusy)return false;
      IsBusy=true;cts=new CancellationTokenSource();RefreshCommands();
      // The progress window's cancel action is wired to the current source; after the finally
      // block sets cts to null, it does nothing.
      ActionCancel=()=>cts?.Cancel();
      try
      {
        InitializeProgressWindow(false,title);
        // The work runs on a thread-pool thread, so anything it does to UI-bound collections must
        // be marshalled through the dispatcher.
        await Task.Run(()=>work(cts.Token));
        return true;
      }
      catch(OperationCanceledException) { reportError("Cancelled. Completed test results remain available; no incomplete import or split was published."); return false; }
      catch(Exception ex) { CloseProgressWindow();reportError(ex.Message);CECommonUI.MessageHandler.SendPopupError(Properties.Resources.Message_Error_ProcessingFile_Title,ex.Message);return false; }
      finally { CloseProgressWindow();cts.Dispose();cts=null;IsBusy=false;RefreshCommands(); }
    }
    /// <summary>
    /// Closes through the window's own dispatcher and clears the reference, so a second call, as in
    /// RunOperation's error path followed by finally, does nothing.
    /// </summary>
    private void CloseProgressWindow() { progWindow?.Dispatcher.Invoke(progWindow.Close); progWindow=null; }
    /// <summary>
    /// Returns the selected test documents as full paths, de-duplicated and sorted
    /// case-insensitively, so ImportIdentity does not depend on selection order. The documents
    /// folder is returned with them. The call runs on the UI thread through the dispatcher, so it
    /// can also be made from background work.
    /// </summary>
    private System.ValueTuple<System.Collections.Generic.List<string>,string> InputDocuments() { return System.Windows.Application.Current.Dispatcher.Invoke(()=>(TestDocumentsViewModel.Instance.Documents.Where(d=>d.IsSelected).Select(d=>System.IO.Path.GetFullPath(d.FullName)).Distinct(StringComparer.OrdinalIgnoreCase).OrderBy(v=>v,StringComparer.OrdinalIgnoreCase).ToList(),TestDocumentsViewModel.Instance.DocumentsFolder)); }
    /// <summary>
    /// Requires a model root containing catalog.json and throws with guidance otherwise.
    /// </summary>
    private SelectionListCatalogSnapshot LoadRootCatalog()
    {
      if(string.IsNullOrWhiteSpace(ModelRoot))throw new InvalidOperationException("Select a model root first.");
      var catalogPath=System.IO.Path.Combine(Settings.ResolvePath(ModelRoot),"catalog.json");
      if(!System.IO.File.Exists(catalogPath))throw new InvalidOperationException("The model root must contain catalog.json. Initialize the model in SelectionListBuilder first.");
      return SelectionListCatalogLoader.Load(catalogPath);
    }
    /// <summary>
    /// Loads the golden set against the root catalog and reads each selected document's pages with
    /// progress. Each prepared document is then checked against the records already stored for the
    /// model root, and conflicts are added to prepared.Errors. Finally the identity is checked
    /// again and the summary is built; the caller decides from CanImport whether anything is
    /// published.
    /// </summary>
    private SelectionListModelImportPreview PrepareImport(System.Threading.CancellationToken token,out string identity)
    {
      var input=InputDocuments();
      if(input.Item1.Count==0)throw new InvalidOperationException("Select documents in the shared Test documents set first.");
      var snapshot=LoadRootCatalog();identity=ImportIdentity(input);
      var golden=SelectionListGoldenSet.LoadForModel(Settings.ResolvePath(GoldenSetPath),snapshot.Catalog);
      var completed = 0;
      var prepared=SelectionListModelImport.Prepare(input.Item1,input.Item2,golden,ImportRole,null,token,path=>{progWindow?.UpdateProgress("Reading "+System.IO.Path.GetFileName(path),++completed,input.Item1.Count);return ReadPages(path,token);});
      var existing=DatasetStore.ReadAll(Settings.ResolvePath(ModelRoot));
      foreach(var document in prepared.Documents)
      {
        var fingerprint=DatasetStore.Fingerprint(document.Text);
        // The same text fingerprint already stored under another role or another label is a
        // blocking error. The same role and label is not an error here.
        if(existing.Any(r=>r.Fingerprint==fingerprint&&(r.Role!=ImportRole||r.Label!=document.Label)))prepared.Errors.Add("Overlap with another dataset role or label: "+document.Source);
        // A document group may appear in only one dataset role; groups with a blank id are not
        // checked.
        if(!string.IsNullOrWhiteSpace(document.GroupId)&&existing.Any(r=>r.GroupId==document.GroupId&&r.Role!=ImportRole))prepared.Errors.Add("Document group already exists in another dataset role: "+document.GroupId);
      }
      // The parameterless call re-reads the selection, golden file and catalog, so a change made
      // while pages were being read aborts the export.
      if(identity!=ImportIdentity())throw new InvalidOperationException("Settings or selected documents changed during validation. Start the export again.");
      var lines=new List<string>{$"{prepared.Documents.Count} matched, readable documents for {ImportRole}. Blocking errors: {prepared.Errors.Count}; skipped: {prepared.Skipped.Count}."};
      if(prepared.Errors.Count>0)
      {
        lines.Add("Resolve these errors and export again:");
        lines.AddRange(prepared.Errors.Select(error=>"- "+error));
      }
      if(prepared.Counts.Count>0)
      {
        lines.Add("\nDocuments per label:");
        lines.AddRange(prepared.Counts.OrderBy(p=>p.Key).Select(p=>p.Key+": "+p.Value));
      }
      if(prepared.Skipped.Count>0)
      {
        lines.Add("\nSkipped documents (do not block export):");
        lines.AddRange(prepared.Skipped.Select(skipped=>"- "+skipped));
      }
      Summary=string.Join("\n",lines);
      return prepared;
    }
    /// <summary>
    /// Publishes only when validation allows it. The identity is checked once more, and the catalog
    /// bytes handed to the store are the same bytes whose hash was just verified against the
    /// snapshot.
    /// </summary>
    private void ExportImport(System.Threading.CancellationToken token)
    {
      var prepared=PrepareImport(token,out var identity);
      if(!prepared.CanImport)
      {
        // Explains whether errors or the lack of usable matches blocked the export, placed before
        // the validation summary built by PrepareImport.
        Summary=(prepared.Errors.Count>0?$"Nothing exported. Export blocked by {prepared.Errors.Count} validation error(s).\n":"Nothing exported. No readable documents matched usable golden labels.\n")+Summary;
        return;
      }
      token.ThrowIfCancellationRequested();
      if(identity!=ImportIdentity())throw new InvalidOperationException("Settings or selected documents changed during validation. Start the export again.");
      var snapshot=LoadRootCatalog();
      var root=Settings.ResolvePath(ModelRoot);
      var catalogBytes=File.ReadAllBytes(snapshot.Path);
      // A catalog edited between loading and reading gives a different hash and aborts before
      // anything is written.
      if(ModelJson.Hash(catalogBytes)!=snapshot.Sha256)throw new InvalidOperationException("The catalog changed during export. Start the export again.");
      var imported=DatasetStore.ImportFromLocator(root,catalogBytes,Settings.TextProfile(false),ImportRole,prepared.Documents,token);
      Summary=$"{imported.Imported} documents published for {ImportRole}; {imported.Duplicates} duplicates skipped.\n"+Summary;
    }
    /// <summary>
    /// Wraps the file as a single-media workflow document, loads its OCR results with the flag set
    /// to true, and lets the locator return the page texts keyed by page number.
    /// </summary>
    private IReadOnlyDictionary<int,string> ReadPages(string path,System.Threading.CancellationToken token)
    {
      var document=new CECommon.Structures.WorkflowDocument(System.IO.Path.GetFileName(path),path);
      document.Media[0].OcrResults=OcrResultHandler.LoadOcrResults(path,true);
      return Settings.ReadPages(document,null,token);
    }
    /// <summary>
    /// Both overrides forward to TestAsync; the single-file variant uses TestFileName instead of
    /// the selected documents.
    /// </summary>
    protected override async void ProcessTestFile() { await TestAsync(false); }
    protected override async void ProcessTestDocuments() { await TestAsync(true); }
    /// <summary>
    /// Clears previous results, summaries and diagnostics before starting. Locator validation
    /// errors abort the run and are joined into one message. On success, a popup reports the
    /// elapsed time and the evaluation summary.
    /// </summary>
    private async Task TestAsync(bool multiple)
    {
      if (IsBusy) return;
      var input=InputDocuments();var files=multiple?input.Item1:new List<string>{TestFileName};
      if (files.Count==0) { CECommonUI.MessageHandler.SendPopupError("Processing test","No test documents selected"); return; }
      Results.Clear();EvaluationSummary=string.Empty;diagnosticsRun=null;DiagnosticsStatus=string.Empty;IsTestMulti=multiple;OnPropertyChanged(nameof(ResultsFileVisibility));
      var sw=Stopwatch.StartNew();
      if(await RunOperation(token=>{
        var validations=Locator.Validate();
        if(validations.Count>0)throw new InvalidDataException(string.Join(Environment.NewLine,validations.Select(v=>v.ErrString)));
        EvaluateFiles(files,input.Item2,multiple,new ConsoleProgress<ProgressMessage>(SendMessage),token);
      },"Executing selection list model locator ...",m=>EvaluationSummary=m))
        CECommonUI.MessageHandler.SendPopupMessage(Properties.Resources.Message_TestCompleted_Title,string.Format(Properties.Resources.Message_TestCompleted,sw.ElapsedMilliseconds/1000f)+" - "+EvaluationSummary);
    }
    /// <summary>
    /// Holds a model lease for the whole run. In formal mode, it first confirms that manifest.json
    /// on disk still hashes to the snapshot's manifest hash and collects the calibration hashes and
    /// groups. It then filters and resolves the files, loads their OCR, builds one shared session,
    /// obtains classifier votes if a classifier is linked, and executes each document in order,
    /// collecting test, diagnostic and fusion rows.
    /// </summary>
    private void EvaluateFiles(List<string> files,string root,bool applyFilter,IProgress<ProgressMessage> progress,CancellationToken token,bool formal=false)
    {
      using var modelLease=CESelectionListModel.ModelCache.Acquire(Settings.ModelFolder);var model=modelLease.Snapshot;
      fusionTrainingHashes=model.Manifest.TrainingHashes;fusionTrainingGroups=Array.Empty<string>();
      if(formal)
      {
        var manifestBytes=File.ReadAllBytes(System.IO.Path.Combine(Settings.ModelFolder,"manifest.json"));
        if(ModelJson.Hash(manifestBytes)!=model.ManifestHash)throw new IOException("SelectionList model changed during evaluation setup. Select a fixed version and try again.");
        using var manifestJson=System.Text.Json.JsonDocument.Parse(manifestBytes);
        // A manifest without the named property yields an empty array rather than an error.
        string[] Values(string name)=>manifestJson.RootElement.TryGetProperty(name,out var values)?values.EnumerateArray().Select(v=>v.GetString()).ToArray():Array.Empty<string>();
        fusionTrainingHashes=fusionTrainingHashes.Concat(Values("calibrationHashes")).Distinct().ToArray();
        fusionTrainingGroups=Values("trainingGroups").Concat(Values("calibrationGroups")).Distinct().ToArray();
      }
      fusionEvaluationRows.Clear();
      VeltaRio.Settings.ExtractionTypes.SelectionList.SelectionListCatalog catalog=null;
      SelectionListGoldenSet golden=null;
      if(!string.IsNullOrWhiteSpace(GoldenSetPath)){
        // The golden set is validated against the catalog stored inside the leased model, not the
        // catalog under the model root.
        catalog=System.Text.Json.JsonSerializer.Deserialize<VeltaRio.Settings.ExtractionTypes.SelectionList.SelectionListCatalog>(model.CatalogBytes,CESelectionListModel.ModelJson.Options);
        golden=SelectionListGoldenSet.LoadForModel(Settings.ResolvePath(GoldenSetPath),catalog);
      }
      var filter=new SelectionListTestFilter(golden,applyFilter?GoldenSetTypeFilterRegex:null);
      string RelativePath(string file)=>string.IsNullOrWhiteSpace(root)?null:Path.GetRelativePath(root,file);
      // Reject ambiguous duplicate filenames before loading/OCR of expensive
      // test files.
      var names=files.GroupBy(Path.GetFileName,StringComparer.OrdinalIgnoreCase).ToDictionary(g=>g.Key,g=>g.Count(),StringComparer.OrdinalIgnoreCase);
      (string file,SelectionListGoldenRow row,bool included) Resolve(string file)
      {
        // Only a filename that appears more than once among the selected files needs a golden
        // RelativePath. It must equal the file's path relative to the documents folder, after
        // backslashes become slashes and a leading slash is trimmed, compared case-insensitively.
        // For example, with a\x.pdf and b\x.pdf both selected, a row with "/a/x.pdf" passes for
        // a\x.pdf, while a row without RelativePath throws.
        var relativePath=RelativePath(file);var row=golden?.Find(Path.GetFileName(file),relativePath);
        if(row!=null&&names[Path.GetFileName(file)]>1&&(string.IsNullOrWhiteSpace(row.RelativePath)||!string.Equals(row.RelativePath.Replace('\\','/').TrimStart('/'),relativePath?.Replace('\\','/'),StringComparison.OrdinalIgnoreCase)))throw new InvalidDataException("Ambiguous filename; provide RelativePath in the golden set: "+Path.GetFileName(file));
        // Whether a file is processed depends only on the filter; the golden row may still be null
        // for an included file.
        return (file,row,filter.Includes(Path.GetFileName(file),relativePath));
      }
      // Diagnostics receive both counts, so runs restricted by the type filter can be told apart
      // from unfiltered runs.
      var inputs=files.Select(Resolve).Where(input=>input.Item3).ToList();
      diagnosticsRun=new SelectionListModelDiagnostics(model,root,files.Count,inputs.Count,Settings.PredictionMethod,Settings.TextProfile(false));
      // Keyed by full path; the paths are unique because InputDocuments de-duplicates them and a
      // single test uses one file.
      var documents=inputs.ToDictionary(input=>input.Item1,input=>{var document=new WorkflowDocument(Path.GetFileName(input.Item1),input.Item1);document.Media[0].OcrResults=OcrResultHandler.LoadOcrResults(input.Item1,UseExistingRecogFiles);return document;});
      // All documents share one process session: as attachments, as original imported files, and
      // with their document types de-duplicated by Id.
      var session=new CEImport.BaseDocumentProcess{ConfigId=CECommon.Global.LoadedConfigId,Ct=token,Attachments=documents.Values.ToList(),OriginalImportedFiles=documents.Values.ToList(),CurrentAssignedDocumentTypes=documents.Values.SelectMany(d=>d.DocumentTypes).DistinctBy(t=>t.Id).ToList()};
      var classificationSession=Settings.CreateClassificationSession(session,progress,0,token);
      Dictionary<string,SelectionListPreparedPrediction> preparedPredictions=null;
      OnnxClassifierVotes fusionVotes=null;
      if(Settings.ClassifierLocatorId!=System.Guid.Empty){
        // Per-document preparation and classifier votes are computed only when a classifier is
        // linked; preparedPredictions stays null otherwise and each document gets a null prepared prediction.
        preparedPredictions=documents.ToDictionary(p=>p.Key,p=>Settings.PrepareTestDocument(p.Value,model,progress,token));
        fusionVotes=Settings.ExecuteClassifierVotes(documents.Values.ToList(),progress,token,evaluation:formal);
      }
      // Stored for EnsureIndependentBertEvaluation; the value is null whenever no classifier is
      // linked.
      fusionClassifierVotes=fusionVotes;
      for(int i=0;i<inputs.Count;i++){
        token.ThrowIfCancellationRequested();
        var input=inputs[i];progWindow?.UpdateProgress(string.Format(Properties.Resources.LocatorView_ProcessingDocument,i+1,inputs.Count,System.IO.Path.GetFileName(input.Item1)),i+1,inputs.Count);
        // The golden row's expected process keys are passed in, or null when no row matched. OCR
        // results are stored back after each document is executed.
        var document=documents[input.Item1];var result=Settings.ExecutePreparedTestDocument(document,model,progress,token,fusionVotes,preparedPredictions!=null?preparedPredictions.GetValueOrDefault(input.Item1):null,input.row?.ExpectedProcessKey,input.row?.ExpectedWorkProcessKey,classificationSession,session);OcrResultHandler.StoreOcrResults(document);
        // Every result goes into diagnostics, but only results with fusion data become fusion
        // evaluation rows.
        var testResult=new SelectionListModelTestResult(result,input.row);diagnosticsRun.Add(input.Item1,testResult);if(result.Fusion!=null)fusionEvaluationRows.Add(testResult);
        // Ordinary tests show results one by one as they finish; formal runs leave Results for
        // FusionOperation to fill.
        if(!formal)Application.Current.Dispatcher.Invoke(()=>Results.Add(testResult));
      }
      diagnosticsRun.Complete();
      // When the type filter is active, the summary is prefixed with processed and selected
      // counts, for example "Golden set type filter: 7/10 selected documents processed.".
      if(!formal)System.Windows.Application.Current.Dispatcher.Invoke(()=>EvaluationSummary=(filter.IsEnabled?$"Golden set type filter: {inputs.Count}/{files.Count} selected documents processed. ":"")+SelectionListModelTestResult.Summarize(Results.ToList()));
    }
    /// <summary>
    /// The setter action runs only when the dialog is confirmed; cancelling leaves the value
    /// unchanged.
    /// </summary>
    private static void BrowseFolder(Action<string> apply) { var browser=new CECommonUI.BrowseHandler(); if (browser.FolderBrowserDialog()) apply(browser.SelectedLocation); }
    private static void BrowseFile(string filter,Action<string> apply) { var browser=new CECommonUI.BrowseHandler { DefaultFilter=filter }; if (browser.OpenFileDialog()) apply(browser.SelectedLocation); }

    /// <summary>
    /// A null script is shown as an empty string, which matches the "(None)" entry in the list.
    /// </summary>
    public string AfterClassifyScript { get => Settings.AfterClassifyScript??""; set { Settings.AfterClassifyScript=value; Changed(nameof(AfterClassifyScript)); editAfterClassify?.InvalidateCanExecute(); } }
    /// <summary>
    /// Starts with "(None)", adds the scripts found in the SelectionListClassification folder, and
    /// adds the current script if it is missing so the selection still shows. The list is sorted
    /// ignoring case.
    /// </summary>
    public IEnumerable<KeyValuePair<string,string>> AfterClassifyScripts { get { yield return new KeyValuePair<string,string>("", "(None)"); var scripts=CEScripting.Scripting.GetClassesFromFolder("SelectionListClassification")??new List<string>(); if(!string.IsNullOrEmpty(AfterClassifyScript)&&!scripts.Contains(AfterClassifyScript))scripts.Add(AfterClassifyScript); foreach(var script in scripts.OrderBy(x=>x,StringComparer.OrdinalIgnoreCase)) yield return new KeyValuePair<string,string>(script,script); } }
    private DelegateCommand newAfterClassify, editAfterClassify;
    /// <summary>
    /// Available only in advanced mode while idle. A cancelled name dialog stops here. Otherwise
    /// the script is loaded under the new name with the SampleSelectionListClassify sample, the
    /// list is refreshed before the name is assigned so the selection can find it, and the editor
    /// opens.
    /// </summary>
    public DelegateCommand NewAfterClassifyScriptCommand => newAfterClassify ?? (newAfterClassify=new DelegateCommand(_=>{var d=new ScriptNameDialogViewModel("New after classify script",""); if(!new ScriptNameDialog{Owner=Application.Current.Windows[0],DataContext=d}.ShowDialog().GetValueOrDefault()) return; CEScripting.Scripting.DocumentLoadNoReturn(d.ScriptName,"SelectionListClassification","SampleSelectionListClassify"); OnPropertyChanged(nameof(AfterClassifyScripts)); AfterClassifyScript=d.ScriptName; EditAfterClassifyScript(); },_=>MainSettings.IsAdvancedMode && IsIdle));
    public DelegateCommand EditAfterClassifyScriptCommand => editAfterClassify ?? (editAfterClassify=new DelegateCommand(_=>EditAfterClassifyScript(),_=>MainSettings.IsAdvancedMode && IsIdle && !string.IsNullOrWhiteSpace(AfterClassifyScript)));
    /// <summary>
    /// Opens a maximized modal editor with the test button hidden. Afterwards the list is refreshed
    /// and the script property is re-raised through Changed.
    /// </summary>
    private void EditAfterClassifyScript(){var d=new ScriptEditorDialogViewModel(AfterClassifyScript,"SelectionListClassification","SampleSelectionListClassify"){TestScriptVisibility=System.Windows.Visibility.Collapsed};new ScriptDialog{Owner=Application.Current.Windows[0],DataContext=d,WindowState=WindowState.Maximized}.ShowDialog();OnPropertyChanged(nameof(AfterClassifyScripts));Changed(nameof(AfterClassifyScript));}
  }
}
