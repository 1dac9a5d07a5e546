using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using CECommonUI;
using CEImport.Settings;
using System;
using Telerik.Windows.Data;
using Telerik.Windows.Controls;
using System.Collections.Specialized;
using System.Windows;
using System.Linq;
using System.Collections.Generic;

namespace SolveRia
{
    /// <summary>
    /// Class BaseImportSettingsViewModel
    /// </summary>
    public class BaseImportSettingsViewModel : SettingsProfileViewModel
    {

        #region Variables

        private CEImport.Settings.ExtensionReplacement _selectedExtensionReplacement;

        private RadObservableCollection<CEImport.Settings.ExtensionReplacement> _ExtensionReplacements;

        private int _selectedFileFormatAddedIndex;
        private int _selectedFileFormatNotAddedIndex;

        private string _SelectedIgnoredFileFormat;
        private string _NewIgnoredFileFormat;

        private DelegateCommand _addSupportedFileCommand;
        private DelegateCommand _removeSupportedFileCommand;
        private DelegateCommand _addIgnoredFileFormatCommand;
        private DelegateCommand _removeIgnoredFileFormatCommand;
        private DelegateCommand _addExtensionReplacementCommand;
        private DelegateCommand _removeExtensionReplacementCommand;

        #endregion Variables



        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseImportSettingsViewModel"/> class.
        /// </summary>
        /// <param name="selectedProfile">The selected profile.</param>
        /// <param name="parent">The parent.</param>
        public BaseImportSettingsViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent)
            : base(selectedProfile, parent)
        {
            // Subscribing here forces the lazy getter to build the mirror from Settings first,
            // with notifications suspended, so the initial fill does not echo back into Settings
            // through the handler.
            ExtensionReplacements.CollectionChanged += new NotifyCollectionChangedEventHandler(ExtensionReplacements_CollectionChanged);
        }

        #endregion Constructors



        #region Properties

        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        /// <value>The settings.</value>
        public BaseContentSettings Settings
        {
            // The cast throws if the profile is not a BaseContentSettings, so this view model only
            // works with content settings profiles.
            get { return (BaseContentSettings)SelectedProfile; }
            set
            {
                SelectedProfile = value;
                OnPropertyChanged("Settings");
            }
        }

        /// <summary>
        /// Keeps Settings.ExtensionReplacements in step with the bound collection. Only the first
        /// item of NewItems or OldItems is read, so a batch add or remove of several items copies
        /// just one of them.
        /// </summary>
        private void ExtensionReplacements_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            int index;

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // The item is removed from Settings and reinserted at the index it has in the
                    // view collection, so the saved order follows the grid order and no duplicate
                    // entry is left behind.
                    index = ExtensionReplacements.IndexOf((CEImport.Settings.ExtensionReplacement)e.NewItems[0]);
                    Settings.ExtensionReplacements.Remove((CEImport.Settings.ExtensionReplacement)e.NewItems[0]);
                    Settings.ExtensionReplacements.Insert(index, (CEImport.Settings.ExtensionReplacement)e.NewItems[0]);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    Settings.ExtensionReplacements.Remove(e.OldItems[0] as CEImport.Settings.ExtensionReplacement);
                    break;
                // A reset (for example from resuming suspended notifications) carries no item
                // data, so Settings is left as it is.
                case NotifyCollectionChangedAction.Reset:
                    break;
                // Move and Replace are not mirrored; any such action throws, which makes a grid
                // that reorders rows in place fail loudly instead of drifting out of step with
                // Settings.
                default:
                    throw new Exception("Unhandled ExtensionReplacements observablecollection action: " + e.Action.ToString());
            }
        }

        /// <summary>
        /// Gets or sets the selected extension replacement.
        /// </summary>
        /// <value>The selected extension replacement.</value>
        public CEImport.Settings.ExtensionReplacement SelectedExtensionReplacement
        {
            get
            {
                return _selectedExtensionReplacement;
            }
            set
            {
                _selectedExtensionReplacement = value;
                OnPropertyChanged("SelectedExtensionReplacement");
                // The remove button's enabled state depends on the selection, so it is
                // re-evaluated on every change.
                RemoveExtensionReplacementCommand.InvalidateCanExecute();
            }
        }

        /// <summary>
        /// Gets or sets the extension replacements.
        /// </summary>
        /// <value>The extension replacements.</value>
        public RadObservableCollection<CEImport.Settings.ExtensionReplacement> ExtensionReplacements
        {
            get
            {
                if (this._ExtensionReplacements == null)
                {
                    this._ExtensionReplacements = new RadObservableCollection<CEImport.Settings.ExtensionReplacement>();
                    // The initial fill raises no per-item events; that keeps the change handler
                    // from removing and reinserting every loaded item into Settings.
                    this._ExtensionReplacements.SuspendNotifications();
                    foreach (CEImport.Settings.ExtensionReplacement item in Settings.ExtensionReplacements)
                        ExtensionReplacements.Add(item);
                    this._ExtensionReplacements.ResumeNotifications();
                }
                return this._ExtensionReplacements;
            }
        }

        /// <summary>
        /// Gets or sets the selected file format.
        /// </summary>
        /// <value>The selected file format.</value>
        public List<SupportedFileFormats> SelectedFileFormats
        {
            get
            {
                // A fresh sorted copy is built on every read, so indexes from the view refer to
                // this alphabetical order and not to the order stored in Settings.
                return Settings.SelectedFileFormats.ToList().OrderBy(p => p.ToString()).ToList();
            }
        }

        /// <summary>
        /// Gets or sets the index of the selected file format added.
        /// </summary>
        /// <value>The index of the selected file format added.</value>
        public int SelectedFileFormatAddedIndex
        {
            get
            {
                return _selectedFileFormatAddedIndex;
            }
            set
            {
                _selectedFileFormatAddedIndex = value;
                OnPropertyChanged("SelectedFileFormatAddedIndex");
                // The remove command can only execute while the added list is not empty, so its
                // state is refreshed here.
                RemoveSupportedFileCommand.InvalidateCanExecute();
            }
        }

        /// <summary>
        /// Gets or sets the index of the selected file format not added.
        /// </summary>
        /// <value>The index of the selected file format not added.</value>
        public int SelectedFileFormatNotAddedIndex
        {
            get
            {
                return _selectedFileFormatNotAddedIndex;
            }
            set
            {
                _selectedFileFormatNotAddedIndex = value;
                OnPropertyChanged("SelectedFileFormatNotAddedIndex");
                // Keeps the add command's enabled state in line with the selection in the not
                // added list.
                AddSupportedFileCommand.InvalidateCanExecute();
            }
        }

        /// <summary>
        /// Gets or sets the unsupported content logic.
        /// </summary>
        /// <value>The unsupported content logic.</value>
        public UnsupportedContentLogics UnsupportedContentLogic
        {
            get
            {
                return Settings.UnsupportedContentLogic;
            }
            set
            {
                Settings.UnsupportedContentLogic = value;
                OnPropertyChanged("UnsupportedContentLogic");
                // Both format lists are raised again, so bound lists are refreshed whenever this
                // logic changes.
                OnPropertyChanged("SelectedFileFormats");
                OnPropertyChanged("SupportedFileFormatsList");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [import originals].
        /// </summary>
        /// <value><c>true</c> if [import originals]; otherwise, <c>false</c>.</value>
        public bool ImportOriginals
        {
            get
            {
                return Settings.ImportOriginals;
            }
            set
            {
                Settings.ImportOriginals = value;
                OnPropertyChanged("ImportOriginals");
            }
        }

        /// <summary>
        /// Gets or sets the mail import handling.
        /// </summary>
        /// <value>The mail import handling.</value>
        public MailImportHandling MailImportHandling
        {
            get
            {
                return Settings.MailImportHandling;
            }
            set
            {
                Settings.MailImportHandling = value;
                OnPropertyChanged("MailImportHandling");
                // The mail panel visibility depends on this value, so it is raised together with
                // it.
                OnPropertyChanged("MailVisibilty");
            }
        }

        /// <summary>
        /// Gets or sets the user file name content type.
        /// </summary>
        /// <value>The user file name content type.</value>
        public UserFileNameContentTypes UserFileNameContentType
        {
            get
            {
                return Settings.UserFileNameContentType;
            }
            set
            {
                Settings.UserFileNameContentType = value;
                OnPropertyChanged("UserFileNameContentType");
            }
        }

        /// <summary>
        /// Gets or sets the zip file handling.
        /// </summary>
        /// <value>The zip file handling.</value>
        public ZipFileHandling ZipFileHandling
        {
            get
            {
                return Settings.ZipFileHandling;
            }
            set
            {
                Settings.ZipFileHandling = value;
                OnPropertyChanged("ZipFileHandling");
                // The password field depends on the zip handling value, so its visibility is
                // raised as well.
                OnPropertyChanged("ZipFilePassWordVisibility");
            }
        }

        /// <summary>
        /// Gets or sets the zip file password visibility.
        /// </summary>
        /// <value>The zip file password visibility.</value>
        public Visibility ZipFilePassWordVisibility
        {
            get
            {
                // The password field is shown only for the two modes that use a password for a
                // specific zip file; every other mode hides it.
                if (Settings.ZipFileHandling == ZipFileHandling.RecursiveWithPassWordOnSpecificZipFile
                    || Settings.ZipFileHandling == ZipFileHandling.RecursiveWithPassWordOnSpecificZipFileAndRecursive)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Gets or sets the selected ignored file format.
        /// </summary>
        /// <value>The selected ignored file format.</value>
        public string SelectedIgnoredFileFormat
        {
            get
            {
                return _SelectedIgnoredFileFormat;
            }
            set
            {
                _SelectedIgnoredFileFormat = value;
                // Selecting an existing entry also copies it into the edit box, and
                // RemoveIgnoredFileFormat relies on that copy.
                NewIgnoredFileFormat = value;
                OnPropertyChanged("SelectedIgnoredFileFormat");
                RemoveIgnoredFileFormatCommand.InvalidateCanExecute();
            }
        }

        /// <summary>
        /// Gets or sets the new ignored file format.
        /// </summary>
        /// <value>The new ignored file format.</value>
        public string NewIgnoredFileFormat
        {
            get
            {
                return _NewIgnoredFileFormat;
            }
            set
            {
                _NewIgnoredFileFormat = value;
                OnPropertyChanged("NewIgnoredFileFormat");
            }
        }
        /// <summary>
        /// Gets or sets the ignored file formats.
        /// </summary>
        /// <value>The ignored file formats.</value>
        public List<string> IgnoredFileFormats
        {
            get
            {
                return Settings.IgnoredFileFormats;
            }
            set
            {
                Settings.IgnoredFileFormats = value;
                OnPropertyChanged("IgnoredFileFormats");
            }
        }

        /// <summary>
        /// Gets or sets the mail visibilty.
        /// </summary>
        /// <value>The mail visibilty.</value>
        public Visibility MailVisibilty
        {
            get
            {
                // Mail options are shown for every mode except ConvertMailToDocument.
                if (MailImportHandling != MailImportHandling.ConvertMailToDocument)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        #endregion Properties

        #region List Properties

        /// <summary>
        /// Gets the supported file formats list.
        /// </summary>
        /// <value>The supported file formats list.</value>
        public List<SupportedFileFormats> SupportedFileFormatsList
        {
            get
            {
                // These formats are never offered for manual selection, even when they are not in
                // the selected list.
                List<SupportedFileFormats> hidden = new List<SupportedFileFormats>()
                    {
                        SupportedFileFormats.BINARYMSG,
                        SupportedFileFormats.BINARYTNEF,
                        SupportedFileFormats.UnsupportedFileFormats
                    };

                // Every enum value that is neither selected nor hidden, sorted by name so the
                // indexes match what the list shows.
                return Enum.GetValues(typeof(SupportedFileFormats)).Cast<SupportedFileFormats>()
                           .Except(SelectedFileFormats)
                           .Except(hidden)
                           .OrderBy(p => p.ToString()).ToList();

            }
        }

        /// <summary>
        /// Gets the unsupported content logics list.
        /// </summary>
        /// <value>The unsupported content logics list.</value>
        public IEnumerable<KeyValuePair<string, string>> UnsupportedContentLogicsList
        {
            get
            {
                // Only three of the logics can be chosen here, matched by key without regard to
                // case; any other value of the enum stays hidden.
                return EnumHelper.GetAllValuesAndDescriptions<UnsupportedContentLogics>()
                       .Where(p =>
                                p.Key.ToLower().Equals("ignoreall")
                                || p.Key.ToLower().Equals("importall")
                                || p.Key.ToLower().Equals("throwerror"));
            }
        }

        /// <summary>
        /// Gets the zip file handling list.
        /// </summary>
        /// <value>The zip file handling list.</value>
        public IEnumerable<KeyValuePair<string, string>> ZipFileHandlingList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<ZipFileHandling>();
            }
        }

        /// <summary>
        /// Gets the mail import handling list.
        /// </summary>
        /// <value>The mail import handling list.</value>
        public IEnumerable<KeyValuePair<string, string>> MailImportHandlingList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<MailImportHandling>();
            }
        }

        /// <summary>
        /// Gets the user file name content types list.
        /// </summary>
        /// <value>The user file name content types list.</value>
        public IEnumerable<KeyValuePair<string, string>> UserFileNameContentTypesList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<UserFileNameContentTypes>();
            }
        }

        #endregion List Properties



        #region Commands

        /// <summary>
        /// Gets the add supported file command.
        /// </summary>
        /// <value>The add supported file command.</value>
        public DelegateCommand AddSupportedFileCommand => _addSupportedFileCommand ??= new DelegateCommand(_ => AddSupportedFileFormat(), _ => SupportedFileFormatsList.Count > 0);


        /// <summary>
        /// Gets the remove supported file command.
        /// </summary>
        /// <value>The remove supported file command.</value>
        public DelegateCommand RemoveSupportedFileCommand => _removeSupportedFileCommand ??= new DelegateCommand(_ => RemoveSupportedFileFormat(), _ => SelectedFileFormats.Count > 0);

        /// <summary>
        /// Gets the add ignored file format command.
        /// </summary>
        /// <value>The add ignored file format command.</value>
        public DelegateCommand AddIgnoredFileFormatCommand => _addIgnoredFileFormatCommand ??= new DelegateCommand(_ => AddIgnoredFileFormat(), _ => true);


        /// <summary>
        /// Gets the remove ignored file format command.
        /// </summary>
        /// <value>The remove ignored file format command.</value>
        public DelegateCommand RemoveIgnoredFileFormatCommand => _removeIgnoredFileFormatCommand ??= new DelegateCommand(_ => RemoveIgnoredFileFormat(), _ => !string.IsNullOrEmpty(SelectedIgnoredFileFormat));

        /// <summary>
        /// Gets the add extension replacement command.
        /// </summary>
        /// <value>The add extension replacement command.</value>
        public DelegateCommand AddExtensionReplacementCommand => _addExtensionReplacementCommand ??= new DelegateCommand(_ => AddExtensionReplacement(), _ => true);


        /// <summary>
        /// Gets the remove extension replacement command.
        /// </summary>
        /// <value>The remove extension replacement command.</value>
        public DelegateCommand RemoveExtensionReplacementCommand => _removeExtensionReplacementCommand ??= new DelegateCommand(_ => RemoveExtensionReplacement(), _ => SelectedExtensionReplacement != null);

        #endregion



        #region Methods

        /// <summary>
        /// The index refers to SupportedFileFormatsList in its sorted order. Afterwards the first
        /// remaining entry is selected, or -1 if the list is empty.
        /// </summary>
        private void AddSupportedFileFormat()
        {
            // An index of -1 or one past the end throws here; the command's guard only checks that
            // the list is not empty.
            Settings.SelectedFileFormats.Add(SupportedFileFormatsList[SelectedFileFormatNotAddedIndex]);
            OnPropertyChanged("SelectedFileFormats");
            OnPropertyChanged("SupportedFileFormatsList");
            if (SupportedFileFormatsList.Count > 0)
                SelectedFileFormatNotAddedIndex = 0; // Focus first entry
            else
                SelectedFileFormatNotAddedIndex = -1; //None are marked as selected			
        }

        private void RemoveSupportedFileFormat()
        {
            // Does nothing when nothing is selected (-1). The index refers to the sorted
            // SelectedFileFormats list, not to Settings.
            if (Settings.SelectedFileFormats.Count > 0 && SelectedFileFormatAddedIndex > -1)
            {
                Settings.SelectedFileFormats.Remove(SelectedFileFormats[SelectedFileFormatAddedIndex]);
                OnPropertyChanged("SelectedFileFormats");
                OnPropertyChanged("SupportedFileFormatsList");
                if (SelectedFileFormats.Count > 0)
                    SelectedFileFormatAddedIndex = 0; // Focus first entry
                else
                    SelectedFileFormatAddedIndex = -1; //None are marked as selected
            }
        }

        /// <summary>
        /// Adds the typed pattern once, after checking that it compiles as a regular expression.
        /// Blank input or a duplicate only clears the edit box.
        /// </summary>
        private void AddIgnoredFileFormat()
        {
            string newFormat = NewIgnoredFileFormat;

            List<string> ignoredFormats = Settings.IgnoredFileFormats;

            // Null entries are dropped first so the Exists comparison below cannot hit a null.
            ignoredFormats.RemoveAll(p => p == null);

            if (!String.IsNullOrWhiteSpace(newFormat) && !ignoredFormats.Exists(p => p.Equals(newFormat)))
            {
                try
                {
                    // The match runs on an empty string only to let Regex parse the pattern. An
                    // invalid pattern throws ArgumentException and the error popup is shown
                    // instead.
                    System.Text.RegularExpressions.Regex.Match("", newFormat);
                    // The setter assigns to the same list instance, so it is set to null first and
                    // then back; this makes the change event carry a new value and the bound list
                    // refreshes.
                    IgnoredFileFormats = null;
                    ignoredFormats.Add(newFormat);
                    IgnoredFileFormats = ignoredFormats;
                    NewIgnoredFileFormat = "";
                    MessageHandler.SendMessage(Properties.Resources.Message_Content_IgnoredFileFormat);
                }
                catch (ArgumentException ex)
                {
                    MessageHandler.SendPopupError(Properties.Resources.Message_FileFormats_Title, String.Format(Properties.Resources.Message_Error_IgnoredFileFormat, ex.Message));
                }
            }
            else
                NewIgnoredFileFormat = "";

        }

        /// <summary>
        /// Removes the selected entry, and also the current edit box text, which holds the same
        /// value after selection. The list is set to null and back so the view reloads.
        /// </summary>
        private void RemoveIgnoredFileFormat()
        {
            Settings.IgnoredFileFormats.Remove(SelectedIgnoredFileFormat);
            List<string> ignoredFormats = Settings.IgnoredFileFormats;
            ignoredFormats.RemoveAll(p => p == null);
            IgnoredFileFormats = null;
            ignoredFormats.Remove(NewIgnoredFileFormat);
            IgnoredFileFormats = ignoredFormats;
        }


        /// <summary>
        /// Adds the extension replacement.
        /// </summary>
        protected void AddExtensionReplacement()
        {
            // The new entry reaches Settings through the collection changed handler, at the index
            // where it was added.
            ExtensionReplacements.Add(new CEImport.Settings.ExtensionReplacement());
        }

        private void RemoveExtensionReplacement()
        {
            ExtensionReplacements.Remove(SelectedExtensionReplacement);
        }

        #endregion
        #region "Set properties"

        /// <summary>
        /// Set password elements.
        /// </summary>
        public string Password
        {
            // Write only. The input is split on ";;" and empty parts are dropped, so "a;;;;b"
            // gives two passwords. The old list is replaced, and an empty string leaves no
            // passwords.
            set
            {
                string[] passwords = value.Split(new string[] { ";;" }, StringSplitOptions.RemoveEmptyEntries);
                Settings.ZipFilePassWords.Clear();
                foreach (String sPassword in passwords)
                    Settings.ZipFilePassWords.Add(sPassword);

                // Changing the password list does not go through a notifying property, so the
                // profile is marked dirty here by hand.
                Settings.IsDirty = true;
            }
        }


        /// <summary>
        /// Gets or sets the select generate body in separate process.
        /// </summary>
        public bool IsGenerateBodyInSeparateProcess
        {
            // Uses the same setting as GenerateBodyInSeparateProcess; each property raises only
            // its own name.
            get
            {
                return Settings.GenerateBodyInSeparateProcess;
            }
            set
            {
                Settings.GenerateBodyInSeparateProcess = value;
                OnPropertyChanged("IsGenerateBodyInSeparateProcess");
            }
        }

        /// <summary>
        /// Gets or sets the select Body with message header.
        /// </summary>
        public bool BodyWithMessageHeader
        {
            get
            {
                return Settings.BodyWithMessageHeader;
            }
            set
            {
                Settings.BodyWithMessageHeader = value;
                OnPropertyChanged("BodyWithMessageHeader");
            }
        }


        /// <summary>
        /// Gets or sets select generate body in separate process.
        /// </summary>
        /// <value>The select generate body in separate process.</value>
        public bool GenerateBodyInSeparateProcess
        {
            get
            {
                return Settings.GenerateBodyInSeparateProcess;
            }
            set
            {
                Settings.GenerateBodyInSeparateProcess = value;
                OnPropertyChanged("GenerateBodyInSeparateProcess");
            }
        }


        /// <summary>
        /// Gets or sets the mail import content structure.
        /// </summary>
        /// <value>The mail import content structure.</value>
        public MailImportContentStructures MailImportContentStructure
        {
            get
            {
                return Settings.ImportContentStructure;
            }
            set
            {
                Settings.ImportContentStructure = value;
                OnPropertyChanged("MailImportContentStructure");
            }
        }

        /// <summary>
        /// Gets or sets the message save format.
        /// </summary>
        /// <value>The message save format.</value>
        public MessageSaveFormats MessageSaveFormat
        {
            get
            {
                return Settings.MessageSaveFormat;
            }
            set
            {
                Settings.MessageSaveFormat = value;
                OnPropertyChanged("MessageSaveFormat");
            }
        }

        /// <summary>
        /// Gets or sets the type of the import attachment.
        /// </summary>
        /// <value>The type of the import attachment.</value>
        public MailAttachmentTypes ImportAttachmentType
        {
            get
            {
                return Settings.ImportAttachmentType;
            }
            set
            {
                Settings.ImportAttachmentType = value;
                OnPropertyChanged("ImportAttachmentType");
            }
        }

        /// <summary>
        /// Gets or sets the embedded message handling.
        /// </summary>
        /// <value>The embedded message handling.</value>
        public EmbeddedMessageHandling EmbeddedMessageHandling
        {
            get
            {
                return Settings.EmbeddedMessageHandling;
            }
            set
            {
                Settings.EmbeddedMessageHandling = value;
                OnPropertyChanged("EmbeddedMessageHandling");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [import message file].
        /// If ConvertUserFilenameToDocument then indicates if Measage.Eml is imported.
        /// If ConvertUserFilenameToDocumentSegments then indicates if the eml file, that contains all attachments and body files, has to be included in the documentsegments.
        /// </summary>
        /// <value><c>true</c> if [import message file]; otherwise, <c>false</c>.</value>
        public bool ImportMessageFile
        {
            get
            {
                return Settings.ImportMessageFile;
            }
            set
            {
                Settings.ImportMessageFile = value;
                OnPropertyChanged("ImportMessageFile");
            }
        }

        /// <summary>
        /// Gets the mail import content structures.
        /// </summary>
        /// <value>The mail import content structures.</value>
        public IEnumerable<KeyValuePair<string, string>> MailImportContentStructures
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<MailImportContentStructures>();
            }
        }

        /// <summary>
        /// Gets the message save formats.
        /// </summary>
        /// <value>The message save formats.</value>
        public IEnumerable<KeyValuePair<string, string>> MessageSaveFormats
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<MessageSaveFormats>();
            }
        }

        /// <summary>
        /// Gets the attachment types list.
        /// </summary>
        /// <value>The attachment types list.</value>
        public IEnumerable<KeyValuePair<string, string>> AttachmentTypesList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<MailAttachmentTypes>();
            }
        }

        public IEnumerable<KeyValuePair<string, string>> EmbeddedMessageHandlingList
        {
            get
            {
                return EnumHelper.GetAllValuesAndDescriptions<EmbeddedMessageHandling>();
            }
        }

        #endregion
    }
}
