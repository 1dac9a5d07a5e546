/*
 * Binds an ONNX classifier locator's settings to the editor UI and runs that locator on test
 * documents, either to show classification results or to export training data into its model
 * folder. Property setters write straight through to the settings object and raise change
 * notifications, and changing the model folder rebuilds the version list. Testing and export both
 * go through Run, which copies the settings, does the work on a background task, reports progress
 * into Status and adds results to the bound collection on the UI thread.
 */
using System.Runtime.CompilerServices;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using CEClassifierBuilder;
using System.IO;
using Ce = VeltaRio.Settings.ExtractionTypes.SelectionList;
using CESelectionListBuilder;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using System;
using System.Linq;
using CEImport.Settings;
using CEActRouting.Settings;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace SolveRia
{
    public sealed class OnnxClassifierLocatorViewModel:BaseLocatorViewModel
    {
	public OnnxClassifierLocatorViewModel(VeltaRio.Settings.ExtractionTypes.BaseLocator locator):base(locator){RecognitionSettingsVm=new ProfileStringSelectViewModel("Ocr Settings",ProfilesCollection.OcrSettingsProfiles,Settings.OcrSettings,typeof(OcrSettingsViewModel),Locator,this);RefreshModelVersions();
	 BrowseModelCommand=new DelegateCommand(_=>{var b=new BrowseHandler();if(b.FolderBrowserDialog())ModelFolder=b.SelectedLocation;});
	 ExportTrainingCommand=new DelegateCommand(async _=>await Run(true,true));
	 BrowseGoldenCommand=new DelegateCommand(_=>{var b=new BrowseHandler{DefaultFilter="Golden set CSV|*.csv"};if(b.OpenFileDialog())GoldenSetPath=b.SelectedLocation;});}
	public VeltaRio.Settings.ExtractionTypes.OnnxClassifierLocator Settings=>(VeltaRio.Settings.ExtractionTypes.OnnxClassifierLocator)Locator;public ProfileStringSelectViewModel RecognitionSettingsVm{get;}public IReadOnlyList<string>ModelVersions{get;private set;}=Array.Empty<string>();public RadObservableCollection<OnnxClassifierResult>Results{get;}=new();
	public string ModelFolder{get=>Settings.ModelFolder;set{Settings.ModelFolder=value;OnPropertyChanged();RefreshModelVersions();}}
	/// <summary>
	/// Blank input is ignored and the previous model is kept, but the change is still raised so a
	/// bound control shows the stored value again.
	/// </summary>
	public string ActiveModel{get=>Settings.ActiveModel;set{if(!string.IsNullOrWhiteSpace(value))Settings.ActiveModel=value;OnPropertyChanged();}}
	public string SearchablePages{get=>Settings.Region.SearchablePages;set{Settings.Region.SearchablePages=value;OnPropertyChanged();}}
	public LocatorOcrTypes LocatorOcrType{get=>Settings.LocatorOcrType;set{Settings.LocatorOcrType=value;OnPropertyChanged(nameof(ShowRecogSettings));}}
	public override bool ShowRecogSettings=>LocatorOcrType!=LocatorOcrTypes.NoOcr;
	public Guid LocatorPageIgnoreId{get=>Settings.LocatorPageIgnoreId;set=>Settings.LocatorPageIgnoreId=value;}
	/// <summary>
	/// The "None" entry with an empty Guid comes first, and this locator and all classification
	/// locators are left out of the choices.
	/// </summary>
	public IEnumerable<KeyValuePair<Guid,string>>ExclusionLocators=>new[]{new KeyValuePair<Guid,string>(Guid.Empty,"None")}.Concat(LocatorsCollection.AllItems.Where(l=>l.Id!=Settings.Id&&l is not IClassificationLocator).Select(l=>new KeyValuePair<Guid,string>(l.Id,l.Name)));
	public string TrainingLabel{get;set;}public string GoldenSetPath{get=>Settings.GoldenSetPath;set{Settings.GoldenSetPath=value;OnPropertyChanged();}}public string Status{get;private set;}
	public DelegateCommand BrowseModelCommand{get;}public DelegateCommand ExportTrainingCommand{get;}public DelegateCommand BrowseGoldenCommand{get;}
	/// <summary>
	/// The list starts with "active" and adds only the non-active version names. For example,
	/// versions v1 (active) and v2 give ["active","v2"]. A failed read puts the error in Status and
	/// still publishes a list, and the current ActiveModel is appended if it is missing.
	/// </summary>
	public void RefreshModelVersions(){var v=new List<string>{"active"};try{if(!string.IsNullOrWhiteSpace(ModelFolder))v.AddRange(BuilderWorkspace.Versions(Settings.ResolvedModelFolder).Where(v=>!v.Active).Select(v=>v.Name));}catch(Exception e){Status=e.Message;OnPropertyChanged(nameof(Status));}if(!v.Contains(ActiveModel))v.Add(ActiveModel);ModelVersions=v;OnPropertyChanged(nameof(ModelVersions));OnPropertyChanged(nameof(ActiveModel));}
	protected override async void ProcessTestFile(){await Run(false,false);}protected override async void ProcessTestDocuments(){await Run(true,false);}
	/// <summary>
	/// The IsBusy guard stops a second run from starting while one is in progress. In
	/// multi-document mode only the selected documents are used, and an empty selection ends the
	/// run with a message.
	/// </summary>
	private async Task Run(bool multiple,bool export){if(IsBusy)return;var files=multiple?TestDocumentsViewModel.Instance.Documents.Where(d=>d.IsSelected).Select(d=>d.FullName).ToList():new List<string>(1){TestFileName};if(files.Count==0){Status="Select test documents first.";OnPropertyChanged(nameof(Status));return;}
		var label=TrainingLabel;
		var documentRoot=TestDocumentsViewModel.Instance.DocumentsFolder;
		// These values are captured on the UI thread before Task.Run, and the settings are cloned
		// so edits made during the run don't affect the background work. A cancel leaves results
		// already added, other errors go to Status and a popup, and finally clears the busy state
		// and the token source.
		var locator=CECommon.ObjectCopier.Clone(Settings);cts=new();IsBusy=true;ActionCancel=()=>cts.Cancel();Results.Clear();try{IProgress<ProgressMessage> progress=new Progress<ProgressMessage>(m=>{Status=m.Text;OnPropertyChanged(nameof(Status));});await Task.Run(()=>{
	// Classifier golden-set export previews import through the shared
	// SelectionList importer. An empty model catalog is initialized from the
	// golden labels.
	if(export&&!string.IsNullOrWhiteSpace(locator.GoldenSetPath)){
	var model=BuilderWorkspace.Load(locator.ResolvedModelFolder);
	var golden=Ce.SelectionListGoldenSet.LoadForClassifier(ProjectsCollection.ParseRelativePath(
	 locator.GoldenSetPath,locator.ProjectId),model.CatalogLabels);
	// A model with no catalog labels takes its labels from the golden rows, skipping ignored rows
	// and the unmatched marker. These are de-duplicated case-insensitively and sorted ordinally,
	// so "Invoice", "invoice" and "Receipt" become ["Invoice","Receipt"].
	var imported=model.CatalogLabels.Count==0?golden.Rows.Where(r=>!r.Ignore&&r.ExpectedProcessKey!="__SELECTIONLIST_UNMATCHED__")
	 .Select(r=>r.ExpectedProcessKey).Distinct(StringComparer.OrdinalIgnoreCase).OrderBy(l=>l,StringComparer.Ordinal).ToArray():null;
	if(imported!=null&&imported.Length<2)
	 throw new InvalidDataException("The first golden set export requires at least two distinct document labels.");
	// For each path the delegate loads any stored OCR, reads the text through the cloned locator,
	// then saves the OCR results.
	var preview=SelectionListModelImport.Prepare(files,documentRoot,golden,"training",path=>{var d=new WorkflowDocument(Path.GetFileName(path),path);
		d.Media[0].OcrResults=OcrResultHandler.LoadOcrResults(path,UseExistingRecogFiles);
		var value=locator.ReadText(d,progress,cts.Token);OcrResultHandler.StoreOcrResults(d);return value;},cts.Token);
	if(!preview.CanImport)throw new InvalidDataException(preview.Errors.Count>0?string.Join(Environment.NewLine,preview.Errors):"No selected documents have a usable golden label and text.");
	// The case-insensitive map turns each golden label into the catalog's spelling, so "INVOICE"
	// is imported as "Invoice".
	var catalog=(imported??model.CatalogLabels.ToArray()).ToDictionary(l=>l,l=>l,StringComparer.OrdinalIgnoreCase);
	var batch=preview.Documents.Select(d=>new ClassifierTrainingImport(catalog[d.Label],d.Text,d.Source,d.GroupId,
	 locator.TextProfile())).ToArray();
	// imported is null when the model already had labels, so only a first export initializes the
	// catalog.
	var result=BuilderWorkspace.ImportBatch(locator.ResolvedModelFolder,batch,imported,cts.Token);
	// This summary stays as the final status, because the generic count message is written only
	// when no golden set is used.
	progress.Report(new ProgressMessage($"{result.Imported} document(s) exported; {result.Duplicates} already present; {preview.Skipped.Count} skipped."+(imported==null?"":$" Initialized {imported.Length} document labels from the golden set.")));}
	else foreach(var path in files){cts.Token.ThrowIfCancellationRequested();var d=new WorkflowDocument(Path.GetFileName(path),path);d.Media[0].OcrResults=OcrResultHandler.LoadOcrResults(path,UseExistingRecogFiles);
	if(export)locator.ExportTraining(d,label,progress,cts.Token);
	else{locator.Execute(null,new(){d},0,progress,cts.Token);System.Windows.Application.Current.Dispatcher.Invoke(()=>{foreach(var r in locator.Results.OfType<OnnxClassifierResult>())Results.Add(r);});}
	// OCR results are saved after both the export and the test path.
	OcrResultHandler.StoreOcrResults(d);}
	
});if(!export||string.IsNullOrWhiteSpace(locator.GoldenSetPath))Status=$"{files.Count} document(s) {(export?"exported for training":"tested")}.";}catch(OperationCanceledException){Status="Cancelled. Completed results remain available.";}catch(Exception e){Status=e.Message;MessageHandler.SendPopupError.Invoke("ONNX classifier",e.Message);}finally{IsBusy=false;cts.Dispose();cts=null;OnPropertyChanged(nameof(Status));}}
    }
}
