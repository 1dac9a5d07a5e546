/*
 * Backs the editor for one workflow profile by wrapping a Workflow and exposing its options as
 * bindable properties. Their setters write straight into the model and then raise PropertyChanged.
 * The constructor builds the diagram source, hooks the static process-flow delegates and prepares
 * the alert timer, and HandleMessage, HandleError and the timer tick then share that timer and the
 * two banner visibilities. Editing a node runs through EditActivity, which asks
 * GenerateProfileSelectViewModel for the selector matching the node's activity type, opens the
 * settings dialog, and on close has Dialog_PreviewClosed redraw the node. The palette and the
 * mail-folder list are each built on first read and then cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommonUI;
using CEImport.Settings;
using Telerik.Windows.Controls;
using CECommon.Structures;
using CEActClassification.Settings;
using VeltaRio.Settings;
using CEActRecognition.Settings;
using CEActValidation.Settings;
using Telerik.Windows;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Input;
using Telerik.Windows.Data;
using System.Collections.ObjectModel;

namespace SolveRia
{
    /// <summary>
    /// View model for one workflow profile: it keeps the diagram source, the step palette, the
    /// workflow options and the alert banner for process-flow messages.
    /// </summary>
    public class WorkflowViewModel : SettingsProfileViewModel, IWorkflowViewModel
    {
        /// <summary>
        /// The one timer shared by HandleMessage, HandleError and DispatcherTimerAlert_Tick. A
        /// DispatcherTimer raises Tick on the dispatcher of the thread that created it, here the
        /// thread that ran the constructor, so the tick handler sets bound properties on that
        /// thread.
        /// </summary>
        private DispatcherTimer dispatcherTimerAlert;
        /// <summary>
        /// Backing store for GalleryItems. It stays null until the first read of that property and
        /// is never reset in this class, so the palette contents depend on Global.ExecutionMode at
        /// that first read.
        /// </summary>
        private ObservableCollection<WorkflowGallery> galleryItems;
        /// <summary>
        /// Held only in this view model: the setter neither reads nor writes any Workflow property.
        /// </summary>
        private bool isFlowHorizontal;

        /// <summary>
        /// Null until MailFoldersList is first read. Once assigned, even to the empty list returned
        /// for generic accounts, it is returned as is on every later read.
        /// </summary>
        private List<string> mailFoldersList;
        /// <summary>
        /// Created on the first read of RefreshWorkflowCommand, so every binding shares a single
        /// command instance.
        /// </summary>
        private DelegateCommand refreshWorkflowCommand;
        /// <summary>
        /// Text for the alert banner. The same string serves both the message and the error banner,
        /// and this class only replaces it with new text, never clearing it.
        /// </summary>
        private string alertText;
        /// <summary>
        /// Both banners start collapsed, so nothing is shown until the first process-flow message
        /// or error arrives through the static delegates.
        /// </summary>
        private Visibility alertMessageVisibility = Visibility.Collapsed;
        private Visibility alertErrorVisibility = Visibility.Collapsed;

        /// <summary>
        /// The base constructor runs before this body, and the graph source is built from
        /// SelectedProfile as it stands after that call. ApiImportFieldsVm, by contrast, receives
        /// the workflow argument cast to Workflow.
        /// </summary>
        public WorkflowViewModel(SettingsProfile workflow, TreeViewItemViewModel parent)
            : base(workflow, parent)
        {
            // If the selected profile is not a Workflow, the cast yields null, and that null is
            // what the new WorkflowGraphSource receives.
            GraphSource = new WorkflowGraphSource(SelectedProfile as Workflow);

            // These handlers are added to static delegates and the lambdas capture this instance,
            // so every constructed workflow view model receives each process-flow message and
            // error.
            MessageHandler.SendProcessFlowMessage = MessageHandler.SendProcessFlowMessage + (msg => HandleMessage(msg));
            // The + operator combines the new lambda with whatever the static delegate already
            // holds rather than replacing it. Handlers attached elsewhere, including those of
            // other workflow view models, therefore keep being called as well.
            MessageHandler.SendProcessFlowError = MessageHandler.SendProcessFlowError + (msg => HandleError(msg));

            // The timer is created stopped. Only HandleMessage starts it, and both HandleError and
            // the tick handler stop it again.
            dispatcherTimerAlert = new DispatcherTimer();
            // Tick is subscribed before the interval is set. Since the timer is not running yet,
            // this order has no effect on when the first tick fires.
            dispatcherTimerAlert.Tick += DispatcherTimerAlert_Tick;
            // Informational alerts hide themselves after 8 seconds. Error alerts stop the timer
            // and stay visible.
            dispatcherTimerAlert.Interval = new TimeSpan(0, 0, 8);

            // Receives this view model as its second argument alongside the workflow. A profile
            // that is not a Workflow reaches it as null.
            ApiImportFieldsVm = new ApiImportFieldsViewModel(workflow as Workflow, this);
        }

        /// <summary>
        /// Typed as the interface, but the getter and setter both go through a cast to Workflow.
        /// Any other IWorkflow implementation ends up as null.
        /// </summary>
        public IWorkflow IWorkflow
        {
            get
            {
                // Reads go through the same cast as the setter, so a SelectedProfile of any other
                // SettingsProfile type reads back as null.
                return SelectedProfile as Workflow;
            }
            set
            {
                // A value of any other IWorkflow type is stored as null, and the graph rebuild
                // below is then skipped.
                SelectedProfile = value as Workflow;

                // The graph is rebuilt only for a non-null profile. Assigning null keeps the
                // previous GraphSource.
                if (SelectedProfile != null)
                {
                    // The previous GraphSource is dropped and a fresh one is built for the new
                    // profile. This setter raises no change notification for GraphSource itself.
                    GraphSource = new WorkflowGraphSource(SelectedProfile as Workflow);
                }
            }
        }

        /// <summary>
        /// Strongly typed shortcut used by every option property below. Those getters and setters
        /// dereference it without a null check, so they require the selected profile to be a
        /// Workflow.
        /// </summary>
        public Workflow Workflow
        {
            get { return IWorkflow as Workflow; }
        }

        /// <summary>
        /// Created once in the constructor for the workflow given there. Replacing the profile
        /// through the IWorkflow setter does not rebuild it.
        /// </summary>
        public ApiImportFieldsViewModel ApiImportFieldsVm { get; set; }
        /// <summary>
        /// Only the constructor and the IWorkflow setter replace this instance. RefreshWorkflow
        /// calls redraw the current instance rather than creating a new one.
        /// </summary>
        public WorkflowGraphSource GraphSource { get; private set; }

        /// <summary>
        /// Built lazily on first access and then cached. Changes to ExecutionMode after that have
        /// no effect on the palette.
        /// </summary>
        public ObservableCollection<WorkflowGallery> GalleryItems
        {
            get
            {
                // The null test is the only guard. The first read does the full build, and later
                // reads return the cached collection together with any changes callers have made
                // to it since.
                if (galleryItems == null)
                {
                    // The collection is assigned before it is filled, and the groups are added to
                    // it only after all of them have been built.
                    galleryItems = new ObservableCollection<WorkflowGallery>();
                    // Each group carries a header, a description and background and foreground
                    // colors as hex strings. All groups share the same foreground color and differ
                    // only in background.
                    var content = new WorkflowGallery() { Header = "Content", Description = "Modify content of documents", BackgroundColor = "#FFEED9", ForegroundColor = "#475F7B" };
                    content.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.Annotation4, Content = "/SolveRia;component/Images/a.annotationbarcode.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    content.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.Annotation, Content = "/SolveRia;component/Images/a.annotation.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    content.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.Classification, Content = "/SolveRia;component/Images/a.classification.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    content.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.Extraction, Content = "/SolveRia;component/Images/a.extraction.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    content.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.MipSettings, Content = "/SolveRia;component/Images/a.fileinsertion.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    content.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.ZoneRemoval, Content = "/SolveRia;component/Images/a.zoneremoval.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });

                    // With ten items, the Structure group is the largest group in the palette.
                    var structure = new WorkflowGallery() { Header = "Structure", Description = "Change structure of batch", BackgroundColor = "#FDAC41", ForegroundColor = "#475F7B" };
                    structure.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.Convert, Content = "/SolveRia;component/Images/a.convert.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    structure.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.FileInsertion, Content = "/SolveRia;component/Images/a.fileinsertion.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    structure.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.StUFExportSettings, Content = "/SolveRia;component/Images/a.stufexport.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    structure.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.Merge, Content = "/SolveRia;component/Images/a.merge.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    structure.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.Packaging, Content = "/SolveRia;component/Images/a.package.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    structure.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.DuplicatesRemoval, Content = "/SolveRia;component/Images/a.duplicateremoval.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    structure.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.Recognition, Content = "/SolveRia;component/Images/a.recognition.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    structure.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.Removal, Content = "/SolveRia;component/Images/a.removal.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    structure.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.Separation, Content = "/SolveRia;component/Images/a.separate.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    structure.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.Sorting, Content = "/SolveRia;component/Images/a.sort.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });

                    // Seven export items: archiving, general export, Kofax export, extended-info
                    // export and the three notification kinds.
                    var export = new WorkflowGallery() { Header = "Export", Description = "Export information", BackgroundColor = "#B3C0CE", ForegroundColor = "#475F7B" };
                    export.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.Archiving, Content = "/SolveRia;component/Images/a.archive.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    export.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.Export, Content = "/SolveRia;component/Images/a.export.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    export.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.Export2Kofax, Content = "/SolveRia;component/Images/a.exportkofax.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    export.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.ExportExtInfo, Content = "/SolveRia;component/Images/a.exportxls.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    export.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.NotificationForward, Content = "/SolveRia;component/Images/a.notificationfw.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    export.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.NotificationReply, Content = "/SolveRia;component/Images/a.notificationReply.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    export.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.NotificationOther, Content = "/SolveRia;component/Images/a.notificationOther.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });

                    // This background string has eight hex digits, so its leading byte is an alpha
                    // channel. That makes it a partly transparent version of the Export group's
                    // background.
                    var other = new WorkflowGallery() { Header = "Other", Description = "Other activities", BackgroundColor = "#4DB3C0CE", ForegroundColor = "#475F7B" };
                    other.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.Routing, Content = "/SolveRia;component/Images/a.routing.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    other.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.Script, Content = "/SolveRia;component/Images/a.script.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    other.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.Condition, Content = "/SolveRia;component/Images/a.condition.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });

                    // Validate starts with two items and gains a third only in CaptureEntry mode.
                    var validate = new WorkflowGallery() { Header = "Validate", Description = "Validate documents and content", BackgroundColor = "#E2ECFF", ForegroundColor = "#475F7B" };
                    validate.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.ZoneSelection, Content = "/SolveRia;component/Images/a.zoneselection.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    validate.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.Validation, Content = "/SolveRia;component/Images/a.validation.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    // The document review step is offered only in CaptureEntry mode.
                    if (Global.ExecutionMode == ExecutionModes.CaptureEntry)
                    {
                        validate.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.DocReview, Content = "/SolveRia;component/Images/a.documentreview.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    }

                    // Error has four items outside CaptureEntry mode and five inside it, with the
                    // script item then coming first.
                    var error = new WorkflowGallery() { Header = "Error", Description = "Error handling", BackgroundColor = "#FFDEDE", ForegroundColor = "#475F7B" };
                    // The error script step is likewise limited to CaptureEntry mode.
                    if (Global.ExecutionMode == ExecutionModes.CaptureEntry)
                    {
                        error.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.ScriptError, Content = "/SolveRia;component/Images/a.script.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    }
                    error.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.ArchivingError, Content = "/SolveRia;component/Images/a.archiveerror.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    error.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.NotificationOtherError, Content = "/SolveRia;component/Images/a.notificationothererror.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    error.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.NotificationForwardError, Content = "/SolveRia;component/Images/a.notificationfwerror.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });
                    error.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.NotificationReplyError, Content = "/SolveRia;component/Images/a.notificationreplyerror.png", Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.RectangleShape)) });

                    // The Complete group holds the only two items drawn with an ellipse geometry.
                    // Every other palette item uses a rectangle.
                    var complete = new WorkflowGallery() { Header = "Complete", Description = "Completing batches", BackgroundColor = "#D2FFE8", ForegroundColor = "#475F7B" };
                    complete.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.CompletionError, Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.EllipseShape)), Content = "/SolveRia;component/Images/a.completionmailerror.png" });
                    complete.Shapes.Add(new GalleryItem { ActivityType = ActivityTypes.Completed, Geometry = (ShapeFactory.GetShapeGeometry(CommonShapeType.EllipseShape)), Content = "/SolveRia;component/Images/a.completionmail.png" });

                    // The insertion order sets the order of groups in the palette: Content,
                    // Structure, Export, Validate, Complete, Other, Error. This differs from the
                    // order in which the groups are built above.
                    galleryItems.Add(content);
                    galleryItems.Add(structure);
                    galleryItems.Add(export);
                    galleryItems.Add(validate);
                    galleryItems.Add(complete);
                    galleryItems.Add(other);
                    galleryItems.Add(error);
                }

                // Returns the same collection instance on every call after the first.
                return galleryItems;
            }
        }

        public bool IsFlowHorizontal
        {
            get { return isFlowHorizontal; }
            // Change notification is raised on every assignment, even when the value is unchanged.
            set { isFlowHorizontal = value; OnPropertyChanged("IsFlowHorizontal"); }
        }

        #region Workflow properties
        public bool OptimizeWorkingFolder
        {
            get { return Workflow.OptimizeWorkingFolder; }
            // Setting this flag does not touch StoreBatchStates. The coupling runs only from
            // StoreBatchStates to this option.
            set { Workflow.OptimizeWorkingFolder = value; OnPropertyChanged("OptimizeWorkingFolder"); }
        }

        /// <summary>
        /// Turning batch states on also clears OptimizeWorkingFolder. The two options are shown as
        /// alternatives: OptimizeWorkingFolder is visible only while batch states are off, and
        /// IgnoreRuleBatchStateOnError only while they are on.
        /// </summary>
        public bool StoreBatchStates
        {
            get { return Workflow.StoreBatchStates; }
            set
            {
                // Turning batch states off leaves OptimizeWorkingFolder false. It is not restored
                // to any earlier value.
                Workflow.StoreBatchStates = value;
                if (value)
                {
                    // The model flag is cleared without raising a notification for
                    // OptimizeWorkingFolder. Its control is collapsed by the visibility
                    // notification that follows.
                    Workflow.OptimizeWorkingFolder = false;
                }
                // The dependent visibilities are recomputed from Workflow.StoreBatchStates, so
                // they must be raised after the model has been updated.
                OnPropertyChanged("OptimizeWorkingFolderVisibility");
                OnPropertyChanged("IgnoreRuleBatchStateOnErrorVisibility");
                OnPropertyChanged("StoreBatchStates");
            }
        }

        public bool IgnoreRuleBatchStateOnError
        {
            get { return Workflow.IgnoreRuleBatchStateOnError; }
            // Plain pass-through to the workflow. Its control is shown only while StoreBatchStates
            // is on, but the value itself is kept when batch states are turned off.
            set { Workflow.IgnoreRuleBatchStateOnError = value; OnPropertyChanged("IgnoreRuleBatchStateOnError"); }
        }

        public bool StoreExtInfo
        {
            get { return Workflow.StoreExtInfo; }
            // Like the other simple options, writes straight into the Workflow and notifies under
            // its own name. No other property in this class depends on it.
            set { Workflow.StoreExtInfo = value; OnPropertyChanged("StoreExtInfo"); }
        }

        public bool IgnoreErrorDocuments
        {
            get { return Workflow.IgnoreErrorDocuments; }
            set { Workflow.IgnoreErrorDocuments = value; OnPropertyChanged("IgnoreErrorDocuments"); }
        }

        public string ProcessResultPath
        {
            get { return Workflow.ProcessResultPath; }
            // Stored exactly as given; no path check or normalization happens here.
            set { Workflow.ProcessResultPath = value; OnPropertyChanged("ProcessResultPath"); }
        }

        public string ProcessTag1
        {
            get { return Workflow.ProcessTag1; }
            // The five process tags and their description are independent strings. Each one is
            // written to the workflow and notified under its own name only.
            set { Workflow.ProcessTag1 = value; OnPropertyChanged("ProcessTag1"); }
        }

        public string ProcessTag2
        {
            get { return Workflow.ProcessTag2; }
            set { Workflow.ProcessTag2 = value; OnPropertyChanged("ProcessTag2"); }
        }

        public string ProcessTag3
        {
            get { return Workflow.ProcessTag3; }
            set { Workflow.ProcessTag3 = value; OnPropertyChanged("ProcessTag3"); }
        }

        public string ProcessTag4
        {
            get { return Workflow.ProcessTag4; }
            set { Workflow.ProcessTag4 = value; OnPropertyChanged("ProcessTag4"); }
        }

        public string ProcessTag5
        {
            get { return Workflow.ProcessTag5; }
            set { Workflow.ProcessTag5 = value; OnPropertyChanged("ProcessTag5"); }
        }

        public string ProcessTagDescription
        {
            get { return Workflow.ProcessTagDescription; }
            set { Workflow.ProcessTagDescription = value; OnPropertyChanged("ProcessTagDescription"); }
        }

        public bool IsApiVisible {
            // Forwarded to the workflow like the other options. Nothing in this class reads it.
            get { return Workflow.IsApiVisible; }
            set { Workflow.IsApiVisible = value; OnPropertyChanged("IsApiVisible"); }
        }

        public Visibility OptimizeWorkingFolderVisibility
        {
            // Computed on every read from the model rather than stored. Its notification is raised
            // only by this view model's StoreBatchStates setter.
            get { return !Workflow.StoreBatchStates ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility IgnoreRuleBatchStateOnErrorVisibility
        {
            // Always the opposite of OptimizeWorkingFolderVisibility for the same workflow state.
            get { return !Workflow.StoreBatchStates ? Visibility.Collapsed : Visibility.Visible; }
        }

        /// <summary>
        /// Index into a list whose position 0 means "no critical activity", while positions 1..n
        /// map to IndependantActivities[0..n-1]. For example, an id matching the third independent
        /// activity (list index 2) gives 3. An empty Guid gives 0, and so does an id that is not
        /// found, because FindIndex returns -1 and 1 is added.
        /// </summary>
        public int CriticalActivityIndex
        {
            get
            {
                var id = Workflow.CriticalActivityId;
                // The empty Guid is treated as no selection and maps straight to position 0
                // without searching the list.
                if (id.Equals(new Guid()))
                {
                    return 0;
                }
                // The lambda compares against Workflow.CriticalActivityId again rather than the
                // local id. Both hold the same value here.
                return Workflow.IndependantActivities.FindIndex(p => p.Id.Equals(Workflow.CriticalActivityId)) + 1;
            }
            set
            {
                // Zero or negative clears the selection by storing the empty Guid. A positive
                // value above the list count throws from the indexer.
                if (value <= 0)
                {
                    Workflow.CriticalActivityId = new Guid();
                    return;
                }
                // Position value maps to list index value-1. For example, selecting position 2
                // stores the Id of IndependantActivities[1]. The setter raises no PropertyChanged
                // of its own.
                Workflow.CriticalActivityId = Workflow.IndependantActivities[value-1].Id;
            }
        }

        public ActivityContainerBase.DesignDetails SelectedDesignDetail
        {
            // All activities are given the same detail level in the setter, so the first one
            // stands for the whole workflow. First() throws on a workflow with no activities.
            get { return (Workflow.Activities.First() as ActivityContainerBase).DesignDetail; }
            set
            {
                // Each activity must be an ActivityContainerBase. Otherwise the as cast yields
                // null and the assignment throws.
                foreach (var activity in Workflow.Activities)
                {
                    (activity as ActivityContainerBase).DesignDetail = value;
                }
                // The diagram shapes are redrawn so that the new detail level is shown.
                GraphSource.RefreshWorkflow();
            }
        }

        public IEnumerable<KeyValuePair<string, string>> DesignDetailList
        {
            get
            {
                // Enumerates every value of the DesignDetails enum with its description as key and
                // value strings. The sequence is produced anew on each read.
                return EnumHelper.GetAllValuesAndDescriptions<ActivityContainerBase.DesignDetails>();
            }
        }

        #endregion

        /// <summary>
        /// Returns the entry from the folder list rather than the stored value, so the list's
        /// casing is used and the combo box can match the item. A stored path that is missing from
        /// the list, compared case-insensitively, yields null.
        /// </summary>
        public string MailFolderProcessingPath
        {
            get
            {
                // Worked case: with a stored path of inbox and a list entry Inbox, Any finds the
                // match and First returns Inbox. A null stored path matches nothing, because
                // Equals against null is false, so the getter returns null.
                if (MailFoldersList.Any(p => p.Equals(Workflow.MailFolderProcessingPath, StringComparison.OrdinalIgnoreCase)))
                {
                    // First repeats the same case-insensitive scan that Any has just succeeded
                    // with, so it cannot throw here.
                    return MailFoldersList.First(p => p.Equals(Workflow.MailFolderProcessingPath, StringComparison.OrdinalIgnoreCase));
                }
                return null;
            }
            set
            {
                // The value is stored unchanged. A casing that differs from the list is kept in
                // the model and is matched to the list entry only when read back through the
                // getter.
                Workflow.MailFolderProcessingPath = value;
                OnPropertyChanged("MailFolderProcessingPath");
            }
        }

        /// <summary>
        /// Built once and cached. Account or workflow changes made later are not picked up until a
        /// new view model is created.
        /// </summary>
        public List<string> MailFoldersList
        {
            get
            {
                if (mailFoldersList == null)
                {
                    // Assigned before any early return, so the generic-account exit below still
                    // caches its empty list.
                    mailFoldersList = new List<string>();
                    // get account settings
                    var vm = Parent;
                    // Walks up the tree to the nearest account properties view model. The loop
                    // stops at the root, so vm may end up as the root node instead.
                    while (vm.Parent != null)
                    {
                        // The loop tests each node while that node still has a parent. The topmost
                        // node is not tested here but by the type check after the loop. The
                        // starting Parent must not be null, since vm.Parent is read on the first
                        // pass.
                        if (vm is AccountPropertiesViewModel)
                        {
                            break;
                        }

                        vm = vm.Parent;
                    }

                    // Stays null when no account properties view model is found, which sends the
                    // build into the workflow-based branch below.
                    BaseAccountSettings accountSettings = null;
                    if (vm is AccountPropertiesViewModel)
                    {
                        // Generic accounts return an empty list before the default folder is
                        // added, so no folders at all are offered for them.
                        if ((vm as AccountPropertiesViewModel).AccountType == AccountTypes.Generic)
                        {
                            // Because the field is already assigned, every later read returns this
                            // same empty list, and the default folder is never inserted into it.
                            return mailFoldersList;
                        }

                        // Non-generic accounts take their settings from the account view model's
                        // AccountTypeVm.
                        accountSettings = (vm as AccountPropertiesViewModel).AccountTypeVm.Account;
                    }

                    // get folders from account settings
                    if (accountSettings != null)
                    {
                        // Live folders are copied in their own order without a duplicate check, so
                        // any repeats inside AllMailFolders stay in the list.
                        foreach (var mailFolder in accountSettings.AllMailFolders)
                        {
                            mailFoldersList.Add(mailFolder);
                        }

                        // Stored folders are added after the account's live folders. Names already
                        // present, compared case-insensitively, are skipped to avoid duplicates.
                        foreach (var mailFolder in accountSettings.GetStoredMailFolders(accountSettings, true))
                        {
                            // Only the Key of each stored folder pair is used.
                            if (!mailFoldersList.Any(p => p.Equals(mailFolder.Key, StringComparison.OrdinalIgnoreCase)))
                            {
                                mailFoldersList.Add(mailFolder.Key);
                            }
                        }
                    }
                    else // when there aren't account settings get all folders from workflow
                    {
                        // Without account settings, the list is rebuilt from the folders the
                        // workflow already refers to: completion targets that use the mail-folder
                        // logic, plus the processing path itself. Unlike the account branch, these
                        // duplicate checks are case-sensitive.
                        foreach (var container in Workflow.Activities.Where(p => p.ActivitySettings is CompletionSettings))
                        {
                            var settings = container.ActivitySettings as CompletionSettings;
                            // A completion target counts only when its mail finalize logic is
                            // MailFolder and its target path is set. Contains makes the check
                            // against existing entries exact and case-sensitive.
                            if (settings.FinalizeLogicMail == FinalizeLogic.MailFolder && settings.MailFolderTargetPath != null && !mailFoldersList.Contains(settings.MailFolderTargetPath))
                            {
                                mailFoldersList.Add(settings.MailFolderTargetPath);
                            }
                        }
                        // The processing path is added last in this branch, after all completion
                        // targets.
                        if (Workflow.MailFolderProcessingPath != null && !mailFoldersList.Contains(Workflow.MailFolderProcessingPath))
                        {
                            mailFoldersList.Add(Workflow.MailFolderProcessingPath);
                        }
                    }
                    // The default folder always comes first unless it is already present somewhere
                    // in the list.
                    if (!mailFoldersList.Contains(MailFolder.DefaultFolder))
                    {
                        // Contains is case-sensitive here, so an entry that differs from the
                        // default folder only in case does not stop the insertion. Example: a list
                        // of A and B without the default becomes default, A, B.
                        mailFoldersList.Insert(0, MailFolder.DefaultFolder);
                    }
                }

                return mailFoldersList;
            }
        }

        public DelegateCommand RefreshWorkflowCommand
        {
            get
            {
                if (refreshWorkflowCommand == null)
                {
                    // The command can always execute. It only redraws the diagram from the current
                    // workflow.
                    refreshWorkflowCommand = new DelegateCommand(p =>
                    {
                        // The command parameter is ignored.
                        GraphSource.RefreshWorkflow();
                    }, p =>
                    {
                        return true;
                    });
                }
                return refreshWorkflowCommand;
            }
        }

        /// <summary>
        /// Opens the plugin dialog for the current workflow, with a new dialog view model built
        /// around it.
        /// </summary>
        private void ShowWorkflowPlugins()
        {
            var dialog = new WorkflowPluginDialog();
            var vm = new WorkflowPluginDialogViewModel(Workflow);
            dialog.DataContext = vm;
            // The main window is assumed to be Windows[0] and is used as the owner.
            dialog.Owner = (ContentControl)Application.Current.Windows[0];
            // Blocks the caller until the dialog closes.
            dialog.ShowDialog();
        }

        /// <summary>
        /// Opens the settings dialog for one activity. If a window with the same title is already
        /// open, it is brought to the front instead of opening a second copy.
        /// </summary>
        public void EditActivity(ActivityContainer container, ActivityNode node)
        {
            // Returns null for activity types without a case in the switch, and that null is
            // handed to the dialog view model unchanged.
            var dialogVm = GenerateProfileSelectViewModel(container);
            // The node is kept on the dialog view model so that Dialog_PreviewClosed can redraw it
            // after editing.
            var vm = new ActivityContainerSettingsDialogViewModel(container, dialogVm, node);

            // Windows are matched by title against the dialog name, compared case-insensitively.
            var dialog = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Title.Equals(vm.DialogName, StringComparison.OrdinalIgnoreCase));
            // A match means this activity's editor is already open, and nothing else runs except
            // activating that window.
            if (dialog == null)
            {
                var settingsDialog = new ActivityContainerSettingsDialog();
                // The handler is attached only to newly created dialogs and detaches itself on
                // close, so each dialog carries it at most once.
                settingsDialog.PreviewClosed += Dialog_PreviewClosed;
                settingsDialog.DataContext = vm;
                // The first window is only a fallback owner. The loop below replaces it with
                // whichever window is active, so a dialog opened from another dialog stays on top
                // of that dialog.
                settingsDialog.Owner = (ContentControl)Application.Current.Windows[0];
                foreach (var w in Application.Current.Windows)
                {
                    // Every entry in Application.Current.Windows is a Window, so the cast
                    // succeeds. Only an active window replaces the fallback owner.
                    if ((Window)w is Window && ((Window)w).IsActive)
                    {
                        settingsDialog.Owner = (Window)w;
                    }
                }

                // Centering is relative to whichever owner the loop above picked.
                settingsDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // These editors are large, so they open maximized and modal. The method returns at
                // this point, and the sizing below applies only to the other, modeless dialogs.
                if (((ActivityContainerBase)container).ActivitySettings is ValidationSettings
                    || ((ActivityContainerBase)container).ActivitySettings is ExtractionSettings
                    || ((ActivityContainerBase)container).ActivitySettings is OcrSettings
                    || ((ActivityContainerBase)container).ActivitySettings is ClassificationSettings)
                {
                    // Maximized is set before ShowDialog, so the dialog opens at full size.
                    settingsDialog.WindowState = WindowState.Maximized;
                    settingsDialog.ShowDialog();
                    return;
                }
                // Show comes before sizing so that ActualHeight has been measured. The width is
                // 80% of the primary screen, capped at 800. For example, a 1920-pixel screen gives
                // 1536, which is capped to 800, and a 900-pixel screen gives 720.
                settingsDialog.Show();
                // Width is set after Show, so it overrides any width the dialog had when it first
                // appeared.
                settingsDialog.Width = Math.Min(SystemParameters.PrimaryScreenWidth * 0.8, 800);
                // Example: on a 1080-pixel-high screen the limit is 864, so a dialog measuring 950
                // is shrunk to 864, while one measuring 700 keeps its height.
                if (settingsDialog.ActualHeight > SystemParameters.PrimaryScreenHeight * 0.8)
                {
                    settingsDialog.Height = SystemParameters.PrimaryScreenHeight * 0.8;
                }
                // Keeps the title bar at least 30 pixels below the top of the screen after the
                // height change.
                if (settingsDialog.Top < 30)
                {
                    // Only a window whose Top is above 30 is moved down to 30. Windows already
                    // lower on the screen keep their position.
                    settingsDialog.Top = 30;
                }
            }
            else
            {
                // When an existing window is reused, the view models built at the start of this
                // call are discarded.
                dialog.Activate();
            }
        }

        /// <summary>
        /// Removes its own handler so the closed dialog is not kept referenced. It then redraws the
        /// edited node so the diagram reflects the new settings, and returns focus to the main
        /// window.
        /// </summary>
        private void Dialog_PreviewClosed(object sender, WindowPreviewClosedEventArgs e)
        {
            (sender as ActivityContainerSettingsDialog).PreviewClosed -= Dialog_PreviewClosed;
            ((((sender as ActivityContainerSettingsDialog).DataContext as ActivityContainerSettingsDialogViewModel)?.Node) as ActivityNode)?.RefreshView();
            // Windows[0] is taken as the main window, as in the other dialog methods, regardless
            // of which window owned the dialog.
            Application.Current.Windows[0].Activate();
        }

        /// <summary>
        /// Maps an activity type to its profile selector, giving the dialog title, the profile
        /// collection, the editor view model type and the icon. Types without a case here, such as
        /// Import2 or other unlisted values, return null.
        /// </summary>
        private BaseProfileSelectViewModel GenerateProfileSelectViewModel(ActivityContainer container)
        {
            // Stays null for any activity type not matched below, and that null is what the method
            // returns.
            BaseProfileSelectViewModel vm = null;
            // The container is cast to ActivityContainerBase to read ActivityType, so it must
            // derive from that class.
            switch (((ActivityContainerBase)container).ActivityType)
            {
                // Import is handled here although GalleryItems offers no Import item.
                // BatchSplitting, BatchMerging and StUFImportSettings are likewise matched here
                // without a palette entry.
                case ActivityTypes.Import:
                    // Every case passes the same container, workflow and view model. Only the
                    // title, the profile collection and the editor type vary.
                    vm = new BaseProfileSelectViewModel("Import", container, ProfilesCollection.ContentSettingsProfiles,
                        typeof(BaseImportSettingsViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.import.png";
                    break;
                case ActivityTypes.Archiving:
                    vm = new BaseProfileSelectViewModel("Archiving", container, ProfilesCollection.ArchiveSettingsImportedProfiles,
                        typeof(ArchivingViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.archive.png";
                    break;
                // Error variants use the same editor view model type as their normal counterpart
                // but draw from a separate error profile collection. The same holds for
                // notifications, scripting and completion below.
                case ActivityTypes.ArchivingError:
                    vm = new BaseProfileSelectViewModel("Archiving Error", container, ProfilesCollection.ArchiveSettingsErrorProfiles,
                        typeof(ArchivingViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.archiveerror.png";
                    break;
                case ActivityTypes.NotificationForward:
                    vm = new BaseProfileSelectViewModel("Notifications Forward", container, ProfilesCollection.EmailNotificationSettingsImportedForwardProfiles,
                        typeof(EmailNotificationViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.notificationfw.png";
                    break;
                case ActivityTypes.NotificationReply:
                    vm = new BaseProfileSelectViewModel("Notifications Reply", container, ProfilesCollection.EmailNotificationSettingsImportedOriginatorProfiles,
                        typeof(EmailNotificationViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.notificationreply.png";
                    break;
                case ActivityTypes.NotificationOther:
                    vm = new BaseProfileSelectViewModel("Notifications Other", container, ProfilesCollection.EmailNotificationSettingsImportedOtherProfiles,
                        typeof(EmailNotificationViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.notificationother.png";
                    break;
                case ActivityTypes.NotificationForwardError:
                    vm = new BaseProfileSelectViewModel("Error Notifications Forward", container, ProfilesCollection.EmailNotificationSettingsErrorForwardProfiles,
                        typeof(EmailNotificationViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.notificationfwerror.png";
                    break;
                case ActivityTypes.NotificationReplyError:
                    vm = new BaseProfileSelectViewModel("Error Notifications Reply", container, ProfilesCollection.EmailNotificationSettingsErrorOriginatorProfiles,
                        typeof(EmailNotificationViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.notificationreplyerror.png";
                    break;
                case ActivityTypes.NotificationOtherError:
                    vm = new BaseProfileSelectViewModel("Error Notifications Other", container, ProfilesCollection.EmailNotificationSettingsErrorOtherProfiles,
                        typeof(EmailNotificationViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.notificationothererror.png";
                    break;
                case ActivityTypes.Annotation4:
                    vm = new BaseProfileSelectViewModel("Barcode Annotation", container, ProfilesCollection.BarcodeAnnotationSettingsProfiles,
                        typeof(BarcodeAnnotationViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.annotationbarcode.png";
                    break;
                case ActivityTypes.Annotation:
                    vm = new BaseProfileSelectViewModel("Text Annotation", container, ProfilesCollection.TextAnnotationSettingsProfiles,
                        typeof(TextAnnotationViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.annotation.png";
                    break;
                case ActivityTypes.Extraction:
                    vm = new BaseProfileSelectViewModel("Extraction", container, ProfilesCollection.ExtractionSettingsProfiles,
                        typeof(ExtractionSettingsViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.extraction.png";
                    break;
                case ActivityTypes.Validation:
                    vm = new BaseProfileSelectViewModel("Validation", container, ProfilesCollection.ValidationSettingsProfiles,
                        typeof(ValidationSettingsViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.validation.png";
                    break;
                case ActivityTypes.ZoneSelection:
                    vm = new BaseProfileSelectViewModel("ZoneSelection", container, ProfilesCollection.ZoneSelectionSettingsProfiles,
                        typeof(ZoneSelectionSettingsViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.zoneselection.png";
                    break;
                // DocReview is matched here in every mode, even though the palette offers it only
                // in CaptureEntry mode.
                case ActivityTypes.DocReview:
                    vm = new BaseProfileSelectViewModel("Document Review", container, ProfilesCollection.DocReviewSettingsProfiles,
                        typeof(DocReviewSettingsViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.documentreview.png";
                    break;
                case ActivityTypes.FileInsertion:
                    vm = new BaseProfileSelectViewModel("FileInsertion", container, ProfilesCollection.FileInsertionSettingsProfiles,
                        typeof(FileInsertionViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.fileinsertion.png";
                    break;
                case ActivityTypes.StUFImportSettings:
                    vm = new BaseProfileSelectViewModel("StUFImporter", container, ProfilesCollection.StufImportSettingsProfiles,
                        typeof(StufImportViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.fileinsertion.png";
                    break;
                case ActivityTypes.StUFExportSettings:
                    vm = new BaseProfileSelectViewModel("StUFExporter", container, ProfilesCollection.StufExportSettingsProfiles,
                        typeof(StufExportViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.fileinsertion.png";
                    break;
                case ActivityTypes.MipSettings:
                    vm = new BaseProfileSelectViewModel("MIPHandler", container, ProfilesCollection.MipSettingsProfiles,
                        typeof(MipViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.fileinsertion.png";
                    break;
                case ActivityTypes.Packaging:
                    vm = new BaseProfileSelectViewModel("Packaging", container, ProfilesCollection.PackageSettingsProfiles,
                        typeof(PackageViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.package.png";
                    break;
                case ActivityTypes.Sorting:
                    vm = new BaseProfileSelectViewModel("Sorting", container, ProfilesCollection.SortSettingsProfiles,
                        typeof(SortViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.sort.png";
                    break;
                case ActivityTypes.Script:
                    vm = new BaseProfileSelectViewModel("Scripting", container, ProfilesCollection.ScriptSettingsProfiles,
                        typeof(ScriptActivityViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.script.png";
                    break;
                // ScriptError likewise has a case in every mode, while the palette lists it only
                // in CaptureEntry mode.
                case ActivityTypes.ScriptError:
                    vm = new BaseProfileSelectViewModel("Error Scripting", container, ProfilesCollection.ScriptErrorSettingsProfiles,
                        typeof(ScriptActivityViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.script.png";
                    break;
                case ActivityTypes.Separation:
                    vm = new BaseProfileSelectViewModel("Separation", container, ProfilesCollection.SeparationSettingsProfiles,
                        typeof(SeparationViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.separate.png";
                    break;
                case ActivityTypes.Merge:
                    vm = new BaseProfileSelectViewModel("Merge", container, ProfilesCollection.MergeSettingsProfiles,
                        typeof(MergeViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.merge.png";
                    break;
                case ActivityTypes.DuplicatesRemoval:
                    vm = new BaseProfileSelectViewModel("Duplicates removal", container, ProfilesCollection.DupRemovalSettingsProfiles,
                        typeof(DupRemovalViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.merge.png";
                    break;
                case ActivityTypes.Removal:
                    vm = new BaseProfileSelectViewModel("Removal", container, ProfilesCollection.RemovalSettingsProfiles,
                        typeof(RemovalViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.removal.png";
                    break;
                case ActivityTypes.ZoneRemoval:
                    vm = new BaseProfileSelectViewModel("Zone Removal", container, ProfilesCollection.ZoneRemovalSettingsProfiles,
                        typeof(ZoneRemovalViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.zoneremoval.png";
                    break;
                case ActivityTypes.Recognition:
                    vm = new BaseProfileSelectViewModel("Recognition", container, ProfilesCollection.RecognitionSettingsProfiles,
                        typeof(RecognitionViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.recognition.png";
                    break;
                case ActivityTypes.Routing:
                    vm = new BaseProfileSelectViewModel("Routing", container, ProfilesCollection.RoutingSettingsProfiles,
                        typeof(RoutingViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.routing.png";
                    break;
                case ActivityTypes.BatchSplitting:
                    vm = new BaseProfileSelectViewModel("Batch Splitting", container, ProfilesCollection.BatchSplittingSettingsProfiles,
                        typeof(BatchSplittingViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.batchsplitting.png";
                    break;
                case ActivityTypes.BatchMerging:
                    vm = new BaseProfileSelectViewModel("Batch Merging", container, ProfilesCollection.BatchMergingSettingsProfiles,
                        typeof(BatchMergingViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.batchmerging.png";
                    break;
                case ActivityTypes.Classification:
                    vm = new BaseProfileSelectViewModel("Classification", container, ProfilesCollection.ClassificationSettingsProfiles,
                        typeof(ClassificationViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.classification.png";
                    break;
                case ActivityTypes.Convert:
                    vm = new BaseProfileSelectViewModel("Conversion", container, ProfilesCollection.ConvertSettingsProfiles,
                        typeof(ConvertSettingsViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.convert.png";
                    break;
                case ActivityTypes.ExportExtInfo:
                    vm = new BaseProfileSelectViewModel("ExtInfo Export", container, ProfilesCollection.ExportExtInfoProfiles,
                        typeof(ExtInfoExportViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.export.png";
                    break;
                case ActivityTypes.Export:
                    vm = new BaseProfileSelectViewModel("General Export", container, ProfilesCollection.ExportGeneralProfiles,
                        typeof(GeneralSettingsViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.export.png";
                    break;
                case ActivityTypes.Export2Kofax:
                    vm = new BaseProfileSelectViewModel("Kofax Capture Export", container, ProfilesCollection.ExportKcProfiles,
                        typeof(KcSettingsViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.exportkofax.png";
                    break;
                case ActivityTypes.Condition:
                    vm = new BaseProfileSelectViewModel("Condition", container, ProfilesCollection.FlowConditionSettingsProfiles,
                        typeof(FlowConditionSettingsViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.condition.png";
                    break;
                // Completed and CompletionError both open CompletionViewModel and differ only in
                // title, icon and profile collection.
                case ActivityTypes.Completed:
                    vm = new BaseProfileSelectViewModel("Completion", container, ProfilesCollection.CompletionProcessedSettingsProfiles,
                        typeof(CompletionViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.completionmail.png";
                    break;
                case ActivityTypes.CompletionError:
                    vm = new BaseProfileSelectViewModel("CompletionError", container, ProfilesCollection.CompletionErrorSettingsProfiles,
                        typeof(CompletionViewModel), Workflow, this);
                    vm.Icon = "/SolveRia;component/Images/a.completionmailerror.png";
                    break;
            }
            // Callers get either a selector with its icon set, or null.
            return vm;
        }

        public Visibility AlertMessageVisibility
        {
            get { return alertMessageVisibility; }
            // Raised on every assignment. HandleMessage shows the message banner, and HandleError
            // and the tick handler collapse it.
            set { alertMessageVisibility = value; OnPropertyChanged("AlertMessageVisibility"); }
        }

        public Visibility AlertErrorVisibility
        {
            get { return alertErrorVisibility; }
            // Within this class, only HandleError and HandleMessage set it.
            set { alertErrorVisibility = value; OnPropertyChanged("AlertErrorVisibility"); }
        }

        public string AlertText
        {
            get { return alertText; }
            set
            {
                alertText = value;
                OnPropertyChanged("AlertText");
            }
        }

        /// <summary>
        /// An error replaces any message and stops the timer, so it remains visible until the next
        /// message arrives.
        /// </summary>
        private void HandleError(string msg)
        {
            // The text is set before the visibilities change, so the error banner already carries
            // the new text when it appears.
            AlertText = msg;
            AlertErrorVisibility = Visibility.Visible;
            AlertMessageVisibility = Visibility.Collapsed;
            // Stopping the timer keeps a pending tick from firing later. That tick would only hide
            // the message banner, which is already collapsed here.
            dispatcherTimerAlert.Stop();
        }

        /// <summary>
        /// The timer is stopped before being restarted, so each new message gets its own full 8
        /// seconds.
        /// </summary>
        private void HandleMessage(string msg)
        {
            // Stopping first resets a running countdown. For example, a message at second 0 and
            // another at second 5 keep the banner up until second 13.
            dispatcherTimerAlert.Stop();
            AlertText = msg;
            AlertErrorVisibility = Visibility.Collapsed;
            AlertMessageVisibility = Visibility.Visible;
            dispatcherTimerAlert.Start();
        }

        /// <summary>
        /// Hides only the message banner. Errors are left as they are.
        /// </summary>
        void DispatcherTimerAlert_Tick(object sender, EventArgs e)
        {
            // A DispatcherTimer repeats every interval until it is stopped, so this stop makes
            // each message fire a single tick.
            dispatcherTimerAlert.Stop();
            // The alert text stays in place; only its visibility changes.
            AlertMessageVisibility = Visibility.Collapsed;
        }

        public void ComposeContextMenuTags()
        {
            // Delegates to the base-class helper with fixed flags, of which only the third is
            // true.
            ComposeContextMenuFields(false, false, true, false);
        }

        /// <summary>
        /// Explicit implementation so the interface can expose the base Children collection.
        /// </summary>
        RadObservableCollection<TreeViewItemViewModel> IWorkflowViewModel.Children
        {
            // Returns the base Children collection itself rather than a copy.
            get { return base.Children; }
        }
    }
}
