/*
 * Wraps a classification settings profile for editing and testing. The top document types are
 * wrapped in view models the first time they are read, and later additions and removals in that
 * collection are copied into the profile. A flat id-and-path list of all types is cached and
 * emptied whenever the top collection changes. The selected type drives a fields view model that
 * is rebuilt on each read. The ADD menu command creates a uniquely named type, and the test run
 * classifies a file after loading its OCR results, then stores them again.
 */
using CEActClassification.Settings;
using CECommon.Settings;
using CECommon.Structures;
using CECommonUI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telerik.Windows.Data;

namespace SolveRia
{
    /// <summary>
    /// Screen of a classification profile: the document type tree (the fields of the type
    /// selected), the patterns, and the test that classifies the test file.
    /// </summary>
    public class ClassificationViewModel : SettingsProfileViewModel
    {
        /// <summary>
        /// Stays null until DocumentTypeVmList is first read.
        /// </summary>
        private RadObservableCollection<ClassificationDocumentTypeTreeViewModel> documentTypeVmList;
        private ClassificationDocumentTypeTreeViewModel selectedDocumentTypeVm;
        private ClassificationPatternsViewModel patternsVm;
        private string testResult;

        public ClassificationViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
            Name = "Classification";
        }

        public ClassificationSettings Settings
        {
            get { return SelectedProfile as ClassificationSettings; }
        }

        /// <summary>
        /// The top document types; additions and removals go into the profile.
        /// </summary>
        public RadObservableCollection<ClassificationDocumentTypeTreeViewModel> DocumentTypeVmList
        {
            get
            {
                if (documentTypeVmList == null)
                {
                    documentTypeVmList = new RadObservableCollection<ClassificationDocumentTypeTreeViewModel>();
                    Settings.DocumentTypes.ForEach(p => documentTypeVmList.Add(new ClassificationDocumentTypeTreeViewModel(this, p, this)));
                    // The handler is attached after the initial fill, so wrapping the existing
                    // types does not add them to the profile a second time.
                    documentTypeVmList.CollectionChanged += (s, e) =>
                    {
                        // Removals run before additions, so a change that lists the same type in
                        // both old and new items leaves it in the profile.
                        e.OldItems?.OfType<ClassificationDocumentTypeTreeViewModel>().ToList().ForEach(p => Settings.DocumentTypes.Remove(p.DocumentType));
                        e.NewItems?.OfType<ClassificationDocumentTypeTreeViewModel>().ToList().ForEach(p => Settings.DocumentTypes.Add(p.DocumentType));
                        // Emptying the cache makes the next read of DocumentTypesStringList
                        // rebuild it from the current types.
                        DocumentTypesStringList.Clear();
                    };
                }
                return documentTypeVmList;
            }
        }

        /// <summary>
        /// Every document type by id with its path, for the result patterns; emptied when the
        /// types change and filled again when read.
        /// </summary>
        public List<KeyValuePair<Guid, string>> DocumentTypesStringList
        {
            get
            {
                // An empty list is read as "not built yet", so a profile with no types tries again
                // on each read. For example, a ParentPath of "Invoices" and a Name of "Credit"
                // give "Invoices > Credit", while a blank ParentPath gives just "Credit".
                if (!documentTypesStringList.Any())
                    documentTypesStringList.AddRange(Settings.DocumentTypesAll.Select(p => new KeyValuePair<Guid, string>(p.Id, string.IsNullOrWhiteSpace(p.ParentPath) ? p.Name : p.ParentPath + " > " + p.Name)));
                return documentTypesStringList;
            }
        }

        /// <summary>
        /// Initialized here, so the property getter never sees null.
        /// </summary>
        private readonly List<KeyValuePair<Guid, string>> documentTypesStringList = new List<KeyValuePair<Guid, string>>();

        public ClassificationDocumentTypeTreeViewModel SelectedDocumentTypeVm
        {
            get { return selectedDocumentTypeVm; }
            set
            {
                // No equality check is made, so both notifications are raised on every set.
                selectedDocumentTypeVm = value;
                OnPropertyChanged(nameof(SelectedDocumentTypeVm));
                // FieldsVm is derived from the selection, so bindings to it must refresh too.
                OnPropertyChanged(nameof(FieldsVm));
            }
        }

        /// <summary>
        /// The fields of the document type selected.
        /// </summary>
        public ClassificationFieldsViewModel FieldsVm
        {
            // Each read returns a new instance, so nothing is kept between reads.
            get { return selectedDocumentTypeVm == null ? null : new ClassificationFieldsViewModel(selectedDocumentTypeVm.DocumentType, this); }
        }

        public ClassificationPatternsViewModel PatternsVm
        {
            // Created once, around the Patterns object the profile holds at that moment.
            get { return patternsVm ??= new ClassificationPatternsViewModel(Settings.Patterns, this); }
        }

        public string TestResult
        {
            get { return testResult; }
            set
            {
                testResult = value;
                OnPropertyChanged(nameof(TestResult));
            }
        }

        public override void ComposeContextMenuTree()
        {
            // Clearing first keeps repeated composition from duplicating items.
            ContextMenuItems.Clear();
            ContextMenuItems.Add(new ContextMenuItem("ADD", Properties.Resources.Message_Add, RunContextCommand, true, "/SolveRia;component/Images/a.plus.png"));
        }

        protected override void RunContext(string param)
        {
            if (param.ToUpper() == "ADD")
            {
                // Counting starts after the top-level count but is checked against all types,
                // nested ones included, without regard to case. With 2 top types and an existing
                // "<documenttype3>", the loop settles on "<DocumentType4>".
                int counter = DocumentTypeVmList.Count + 1;
                string name = "<DocumentType" + counter + ">";
                while (Settings.DocumentTypesAll.Any(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
                    name = "<DocumentType" + ++counter + ">";
                // Adding through the collection fires its handler, which puts the new type into
                // the profile.
                DocumentTypeVmList.Add(new ClassificationDocumentTypeTreeViewModel(this, new DocumentType(name), this));
            }
        }

        /// <summary>
        /// Classifies the test file (with its stored recognition results when kept) and shows the
        /// document types it gets.
        /// </summary>
        protected override void ProcessTestFile()
        {
            try
            {
                IsBusy = true;
                WorkflowDocument doc = new WorkflowDocument(Path.GetFileName(TestFileName), TestFileName);
                // OCR results are attached to the first medium only.
                doc.Media[0].OcrResults = OcrResultHandler.LoadOcrResults(TestFileName, UseExistingRecogFiles);
                List<DocumentType> types = Settings.Classify(doc, 0, 1, new ConsoleProgress<ProgressMessage>(SendMessage), default);
                OcrResultHandler.StoreOcrResults(doc);
                // For example, types Invoice and Order give "Invoice, Order", and an empty result
                // gives "Unclassified".
                TestResult = types.Any() ? string.Join(", ", types.Select(p => p.Name)) : "Unclassified";
                MessageHandler.SendMessage("Classification test: " + TestResult);
            }
            catch (Exception ex)
            {
                // On any failure TestResult keeps its previous value, and the error message is
                // shown as a popup.
                MessageHandler.SendPopupError(Properties.Resources.Message_Error_ProcessingFile_Title, ex.Message);
            }
            finally
            {
                // Runs on both success and failure, so the busy flag is always cleared.
                IsBusy = false;
            }
        }
    }
}
