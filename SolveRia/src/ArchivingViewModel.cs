/*
 * Exposes one archive settings profile to a settings view for data binding. Nearly every property
 * reads or writes one field on one of five sub-settings objects (original, exported, import
 * object, message reply and error documents), reached through the ArchiveSettings cast from the
 * base's selected profile. Each setter raises a change notification under the property's own name
 * so bound controls refresh. The Show properties hide sections according to the isError flag fixed
 * at construction and the globally loaded plugin. The browse commands are built lazily and open a
 * folder dialog. The chosen path is written back through the matching ArchiveFolder property, so
 * the same notification path updates the view.
 */
namespace SolveRia
{
   using System;
	using System.Windows;
   using Telerik.Windows.Controls;
   using CECommon.Settings;
   using System.IO;
   using CEActArchive.Settings;
   using CECommonUI;

   public class ArchivingViewModel : SettingsProfileViewModel 
   {

      #region Private Data

      /// <summary>
      /// Set once in the constructor and never changed. When true, ShowArchiveExportedFiles and
      /// ShowArchiveError both return Collapsed. The default of false from the constructor shows
      /// every section the plugin allows.
      /// </summary>
      private bool isError;
      /// <summary>
      /// These command backing fields stay null until their property getter first runs. From then
      /// on, that one instance is returned for the life of the view model.
      /// </summary>
      private DelegateCommand browseOriginalFolderCommand;
      private DelegateCommand browseImportObjectFolderCommand;
      private DelegateCommand browseMessagesReplyFolderCommand;
      private DelegateCommand browseImportedFolderCommand;
      private DelegateCommand browseErrorFolderCommand;

      #endregion

      #region Constructors

      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="selectedProfile"></param>
      /// <param name="parent"></param>
      public ArchivingViewModel(SettingsProfile selectedProfile, CECommonUI.TreeViewItemViewModel parent, bool isError = false)
         : base(selectedProfile, parent)
      {
         this.isError = isError;
      }

      #endregion

      #region Properties

      /// <summary>
      /// The base's selected profile is cast on every access and not cached. A profile that is not
      /// an ArchiveSettings therefore throws InvalidCastException here and in every property below
      /// that reads through Settings.
      /// </summary>
      public ArchiveSettings Settings
      {
         get
         {
            return (ArchiveSettings)base.SelectedProfile;
         }
         // Replacing the profile redirects every property to the new object's sub-settings. The
         // empty property name asks listeners to re-read every binding rather than one.
         set
         {
            base.SelectedProfile = value;
            // Let the main UI know that we have changed all the values.
            OnPropertyChanged("");
         }
      }

      /// <summary>
      /// The bool and string pairs from here on store straight into the sub-settings object reached
      /// through Settings, with no validation. A null sub-settings object would throw
      /// NullReferenceException in both accessors. The setters raise the notification even when the
      /// value is unchanged. The name passed to OnPropertyChanged must match the property name
      /// exactly, or the bound control will not refresh.
      /// </summary>
      public bool SaveOriginal
      {
         get { return Settings.ArchiveOriginalSettings.Save; }
         set { Settings.ArchiveOriginalSettings.Save = value; OnPropertyChanged("SaveOriginal"); }
      }

      public bool SaveExported
      {
         get { return Settings.ArchiveExportedSettings.Save; }
         set { Settings.ArchiveExportedSettings.Save = value; OnPropertyChanged("SaveExported"); }
      }

      public bool SaveImportObject
      {
         get { return Settings.ArchiveImportObjectSettings.Save; }
         set { Settings.ArchiveImportObjectSettings.Save = value; OnPropertyChanged("SaveImportObject"); }
      }

      public bool SaveMessageReply
      {
         get { return Settings.ArchiveMessageReplySettings.Save; }
         set { Settings.ArchiveMessageReplySettings.Save = value; OnPropertyChanged("SaveMessageReply"); }
      }

      public bool SaveError
      {
         get { return Settings.ArchiveErrorDocumentsSettings.Save; }
         set { Settings.ArchiveErrorDocumentsSettings.Save = value; OnPropertyChanged("SaveError"); }
      }

      /// <summary>
      /// Each of the five categories has its own ParseValuesAsText flag, so the original and
      /// exported files can be set differently.
      /// </summary>
      public bool ParseValuesAsTextOriginal
      {
         get { return Settings.ArchiveOriginalSettings.ParseValuesAsText; }
         set { Settings.ArchiveOriginalSettings.ParseValuesAsText = value; OnPropertyChanged("ParseValuesAsTextOriginal"); }
      }

      public bool ParseValuesAsTextImportObject
      {
         get { return Settings.ArchiveImportObjectSettings.ParseValuesAsText; }
         set { Settings.ArchiveImportObjectSettings.ParseValuesAsText = value; OnPropertyChanged("ParseValuesAsTextImportObject"); }
      }

      public bool ParseValuesAsTextMessageReply
      {
         get { return Settings.ArchiveMessageReplySettings.ParseValuesAsText; }
         set { Settings.ArchiveMessageReplySettings.ParseValuesAsText = value; OnPropertyChanged("ParseValuesAsTextMessageReply"); }
      }

      public bool ParseValuesAsTextExported
      {
         get { return Settings.ArchiveExportedSettings.ParseValuesAsText; }
         set { Settings.ArchiveExportedSettings.ParseValuesAsText = value; OnPropertyChanged("ParseValuesAsTextExported"); }
      }

      public bool ParseValuesAsTextError
      {
         get { return Settings.ArchiveErrorDocumentsSettings.ParseValuesAsText; }
         set { Settings.ArchiveErrorDocumentsSettings.ParseValuesAsText = value; OnPropertyChanged("ParseValuesAsTextError"); }
      }

      /// <summary>
      /// The CreateTrigger flags are stored independently of TriggerExtension and IsTriggerNoExt.
      /// Turning a trigger off leaves the extension text in the profile untouched.
      /// </summary>
      public bool CreateTriggerOriginal
      {
         get { return Settings.ArchiveOriginalSettings.CreateTrigger; }
         set { Settings.ArchiveOriginalSettings.CreateTrigger = value; OnPropertyChanged("CreateTriggerOriginal"); }
      }

      public bool CreateTriggerImportObject
      {
         get { return Settings.ArchiveImportObjectSettings.CreateTrigger; }
         set { Settings.ArchiveImportObjectSettings.CreateTrigger = value; OnPropertyChanged("CreateTriggerImportObject"); }
      }

      public bool CreateTriggerMessageReply
      {
         get { return Settings.ArchiveMessageReplySettings.CreateTrigger; }
         set { Settings.ArchiveMessageReplySettings.CreateTrigger = value; OnPropertyChanged("CreateTriggerMessageReply"); }
      }

      public bool CreateTriggerExported
      {
         get { return Settings.ArchiveExportedSettings.CreateTrigger; }
         set { Settings.ArchiveExportedSettings.CreateTrigger = value; OnPropertyChanged("CreateTriggerExported"); }
      }

      public bool CreateTriggerError
      {
         get { return Settings.ArchiveErrorDocumentsSettings.CreateTrigger; }
         set { Settings.ArchiveErrorDocumentsSettings.CreateTrigger = value; OnPropertyChanged("CreateTriggerError"); }
      }

      public bool IsTriggerNoExtExported
      {
         get { return Settings.ArchiveExportedSettings.IsTriggerNoExt; }
         set { Settings.ArchiveExportedSettings.IsTriggerNoExt = value; OnPropertyChanged("IsTriggerNoExtExported"); }
      }

      public bool IsTriggerNoExtImportObject
      {
         get { return Settings.ArchiveImportObjectSettings.IsTriggerNoExt; }
         set { Settings.ArchiveImportObjectSettings.IsTriggerNoExt = value; OnPropertyChanged("IsTriggerNoExtImportObject"); }
      }

      public bool IsTriggerNoExtMessageReply
      {
         get { return Settings.ArchiveMessageReplySettings.IsTriggerNoExt; }
         set { Settings.ArchiveMessageReplySettings.IsTriggerNoExt = value; OnPropertyChanged("IsTriggerNoExtMessageReply"); }
      }

      public bool IsTriggerNoExtOriginal
      {
         get { return Settings.ArchiveOriginalSettings.IsTriggerNoExt; }
         set { Settings.ArchiveOriginalSettings.IsTriggerNoExt = value; OnPropertyChanged("IsTriggerNoExtOriginal"); }
      }

      public bool IsTriggerNoExtError
      {
         get { return Settings.ArchiveErrorDocumentsSettings.IsTriggerNoExt; }
         set { Settings.ArchiveErrorDocumentsSettings.IsTriggerNoExt = value; OnPropertyChanged("IsTriggerNoExtError"); }
      }

	   /// <summary>
	   /// Like the other per-category flags, this is only stored here; nothing in this view model
	   /// checks whether the folder exists when the value changes.
	   /// </summary>
	   public bool IsRequireFolderExistsExported
	   {
		   get { return Settings.ArchiveExportedSettings.IsRequireFolderExists; }
		   set { Settings.ArchiveExportedSettings.IsRequireFolderExists = value; OnPropertyChanged("IsRequireFolderExistsExported"); }
	   }

	   public bool IsRequireFolderExistsImportObject
	   {
		   get { return Settings.ArchiveImportObjectSettings.IsRequireFolderExists; }
		   set { Settings.ArchiveImportObjectSettings.IsRequireFolderExists = value; OnPropertyChanged("IsRequireFolderExistsImportObject"); }
	   }

	   public bool IsRequireFolderExistsMessageReply
	   {
		   get { return Settings.ArchiveMessageReplySettings.IsRequireFolderExists; }
		   set { Settings.ArchiveMessageReplySettings.IsRequireFolderExists = value; OnPropertyChanged("IsRequireFolderExistsMessageReply"); }
	   }

	   public bool IsRequireFolderExistsOriginal
	   {
		   get { return Settings.ArchiveOriginalSettings.IsRequireFolderExists; }
		   set { Settings.ArchiveOriginalSettings.IsRequireFolderExists = value; OnPropertyChanged("IsRequireFolderExistsOriginal"); }
	   }

	   public bool IsRequireFolderExistsError
	   {
		   get { return Settings.ArchiveErrorDocumentsSettings.IsRequireFolderExists; }
		   set { Settings.ArchiveErrorDocumentsSettings.IsRequireFolderExists = value; OnPropertyChanged("IsRequireFolderExistsError"); }
	   }

	   /// <summary>
	   /// Trigger extensions are stored exactly as typed: no trimming, no check for a leading dot,
	   /// and null or empty passes through.
	   /// </summary>
	   public string TriggerExtensionOriginal
      {
         get { return Settings.ArchiveOriginalSettings.TriggerExtension; }
         set { Settings.ArchiveOriginalSettings.TriggerExtension = value; OnPropertyChanged("TriggerExtensionOriginal"); }
      }

      public string TriggerExtensionImportObject
      {
         get { return Settings.ArchiveImportObjectSettings.TriggerExtension; }
         set { Settings.ArchiveImportObjectSettings.TriggerExtension = value; OnPropertyChanged("TriggerExtensionImportObject"); }
      }

      public string TriggerExtensionMessageReply
      {
         get { return Settings.ArchiveMessageReplySettings.TriggerExtension; }
         set { Settings.ArchiveMessageReplySettings.TriggerExtension = value; OnPropertyChanged("TriggerExtensionMessageReply"); }
      }

      public string TriggerExtensionExported
      {
         get { return Settings.ArchiveExportedSettings.TriggerExtension; }
         set { Settings.ArchiveExportedSettings.TriggerExtension = value; OnPropertyChanged("TriggerExtensionExported"); }
      }

      public string TriggerExtensionError
      {
         get { return Settings.ArchiveErrorDocumentsSettings.TriggerExtension; }
         set { Settings.ArchiveErrorDocumentsSettings.TriggerExtension = value; OnPropertyChanged("TriggerExtensionError"); }
      }

      /// <summary>
      /// The browse methods read this property to seed the dialog and then assign the chosen path
      /// back through it. The setter's notification is what makes a bound text box show the newly
      /// picked folder.
      /// </summary>
      public string ArchiveFolderOriginal
      {
         get
         {
            return Settings.ArchiveOriginalSettings.ArchiveFolder;
         }
         set
         {
            Settings.ArchiveOriginalSettings.ArchiveFolder = value;
            OnPropertyChanged("ArchiveFolderOriginal");
         }
      }

      public string ArchiveFolderExported
      {
         get
         {
            return Settings.ArchiveExportedSettings.ArchiveFolder;
         }
         set
         {
            Settings.ArchiveExportedSettings.ArchiveFolder = value;
            OnPropertyChanged("ArchiveFolderExported");
         }
      }

      public string ArchiveFolderImportObject
      {
         get
         {
            return Settings.ArchiveImportObjectSettings.ArchiveFolder;
         }
         set
         {
            Settings.ArchiveImportObjectSettings.ArchiveFolder = value;
            OnPropertyChanged("ArchiveFolderImportObject");
         }
      }

      public string ArchiveFolderMessageReply
      {
         get
         {
            return Settings.ArchiveMessageReplySettings.ArchiveFolder;
         }
         set
         {
            Settings.ArchiveMessageReplySettings.ArchiveFolder = value;
            OnPropertyChanged("ArchiveFolderMessageReply");
         }
      }

      public string ArchiveFolderError
      {
         get
         {
            return Settings.ArchiveErrorDocumentsSettings.ArchiveFolder;
         }
         set
         {
            Settings.ArchiveErrorDocumentsSettings.ArchiveFolder = value;
            OnPropertyChanged("ArchiveFolderError");
         }
      }

      /// <summary>
      /// Unlike the per-category settings, Overwrite lives directly on ArchiveSettings. One value
      /// covers all five archive categories.
      /// </summary>
      public bool Overwrite
      {
         get
         {
            return Settings.Overwrite;
         }
         set
         {
            Settings.Overwrite = value;
            OnPropertyChanged("Overwrite");
         }
      }

      /// <summary>
      /// Prefixes are stored as entered, including null or empty strings, with no check for
      /// characters that are invalid in file names.
      /// </summary>
      public string FileNamePrefixOriginal
      {
         get
         {
            return Settings.ArchiveOriginalSettings.FileNamePrefix;
         }
         set
         {
            Settings.ArchiveOriginalSettings.FileNamePrefix = value;
            OnPropertyChanged("FileNamePrefixOriginal");
         }
      }

      public string FileNamePrefixExported
      {
         get
         {
            return Settings.ArchiveExportedSettings.FileNamePrefix;
         }
         set
         {
            Settings.ArchiveExportedSettings.FileNamePrefix = value;
            OnPropertyChanged("FileNamePrefixExported");
         }
      }

      public string FileNamePrefixImportObject
      {
         get
         {
            return Settings.ArchiveImportObjectSettings.FileNamePrefix;
         }
         set
         {
            Settings.ArchiveImportObjectSettings.FileNamePrefix = value;
            OnPropertyChanged("FileNamePrefixImportObject");
         }
      }

      public string FileNamePrefixMessageReply
      {
         get
         {
            return Settings.ArchiveMessageReplySettings.FileNamePrefix;
         }
         set
         {
            Settings.ArchiveMessageReplySettings.FileNamePrefix = value;
            OnPropertyChanged("FileNamePrefixMessageReply");
         }
      }

      public string FileNamePrefixError
      {
         get
         {
            return Settings.ArchiveErrorDocumentsSettings.FileNamePrefix;
         }
         set
         {
            Settings.ArchiveErrorDocumentsSettings.FileNamePrefix = value;
            OnPropertyChanged("FileNamePrefixError");
         }
      }

		/// <summary>
		/// Always Visible, regardless of isError or the loaded plugin.
		/// </summary>
		public System.Windows.Visibility ShowArchiveOriginalFiles => Visibility.Visible;

		/// <summary>
		/// Collapsed only when the view model was built with isError true. For example, new
		/// ArchivingViewModel(profile, parent, true) hides this section, while the two-argument
		/// call shows it.
		/// </summary>
		public System.Windows.Visibility ShowArchiveExportedFiles {
		   get {
			   if(this.isError) {
				   return Visibility.Collapsed;
			   }
			   return Visibility.Visible;
		   }
	   }

	   /// <summary>
	   /// Depends on the global loaded plugin rather than on the profile: Invoices hides the
	   /// section and Messages shows it. Any other application value makes the getter throw
	   /// NotImplementedException, so a new plugin value needs a case here.
	   /// </summary>
	   public Visibility ShowArchiveMessageReplyFile {
		   get {
			   switch (CECommon.Global.LoadedPlugin) {
				   case CECommon.Applications.Invoices:
					   return Visibility.Collapsed;
				   case CECommon.Applications.Messages:
					   return Visibility.Visible;
				   default: throw new NotImplementedException("Unknown plugin: " + CECommon.Global.LoadedPlugin );
			   }
		   }
	   }

	   /// <summary>
	   /// Follows the same rule as ShowArchiveExportedFiles: a view model created in error mode
	   /// hides the error-documents archive section too.
	   /// </summary>
	   public System.Windows.Visibility ShowArchiveError {
		   get {
			   if (this.isError) {
				   return Visibility.Collapsed;
			   }
			   return Visibility.Visible;
		   }
	   }

	   #region Command Properties

		/// <summary>
		/// Created on first get and cached in the backing field. The can-execute delegate ignores
		/// its argument and returns true, so the command itself never disables its button. The
		/// command parameter is also discarded by the execute delegate.
		/// </summary>
		public DelegateCommand BrowseOriginalFolderCommand
      {

         get
         {
            if (browseOriginalFolderCommand == null)
            {
               browseOriginalFolderCommand = new DelegateCommand((p) => BrowseOriginalFolder(), (p) => (true));
            }

            return browseOriginalFolderCommand;
         }

      }

      public DelegateCommand BrowseImportObjectFolderCommand
      {

         get
         {
            if (browseImportObjectFolderCommand == null)
            {
               browseImportObjectFolderCommand = new DelegateCommand((p) => BrowseImportObjectFolder(), (p) => (true));
            }

            return browseImportObjectFolderCommand;
         }

      }

      public DelegateCommand BrowseMessagesReplyFolderCommand
      {

         get
         {
            if (browseMessagesReplyFolderCommand == null)
            {
               browseMessagesReplyFolderCommand = new DelegateCommand((p) => BrowseMessagesReplyFolder(), (p) => (true));
            }

            return browseMessagesReplyFolderCommand;
         }

      }

      public DelegateCommand BrowseImportedFolderCommand
      {

         get
         {
            if (browseImportedFolderCommand == null)
            {
               // This command runs BrowseExportedFolder, so the folder it sets is
               // ArchiveFolderExported.
               browseImportedFolderCommand = new DelegateCommand((p) => BrowseExportedFolder(), (p) => (true));
            }

            return browseImportedFolderCommand;
         }

      }

      public DelegateCommand BrowseErrorFolderCommand
      {

         get
         {
            if (browseErrorFolderCommand == null)
            {
               browseErrorFolderCommand = new DelegateCommand((p) => BrowseErrorFolder(), (p) => (true));
            }

            return browseErrorFolderCommand;
         }

      }

      #endregion

      #endregion
      #region Private Methods

      /// <summary>
      /// A new BrowseHandler is made per call. The dialog is seeded with the current folder only
      /// when that path is non-blank and exists on disk, so an empty or stale path leaves the
      /// handler's default start. When FolderBrowserDialog returns false, the setting is left
      /// unchanged. Assigning through the property instead of the settings field raises the change
      /// notification.
      /// </summary>
      private void BrowseOriginalFolder()
      {
         BrowseHandler lBH = new BrowseHandler();
         if (!string.IsNullOrWhiteSpace(this.ArchiveFolderOriginal) && Directory.Exists(this.ArchiveFolderOriginal))
         {
            lBH.InitialDirectory = this.ArchiveFolderOriginal;
         }
         if (lBH.FolderBrowserDialog())
         {
            this.ArchiveFolderOriginal = lBH.SelectedLocation;
         }

      }

      /// <summary>
      /// Same flow as BrowseOriginalFolder, reading and writing ArchiveFolderImportObject.
      /// </summary>
      private void BrowseImportObjectFolder()
      {
         BrowseHandler lBH = new BrowseHandler();
         if (!string.IsNullOrWhiteSpace(this.ArchiveFolderImportObject) && Directory.Exists(this.ArchiveFolderImportObject))
         {
            lBH.InitialDirectory = this.ArchiveFolderImportObject;
         }
         if (lBH.FolderBrowserDialog())
         {
            this.ArchiveFolderImportObject = lBH.SelectedLocation;
         }

      }

      /// <summary>
      /// Same flow as BrowseOriginalFolder, reading and writing ArchiveFolderMessageReply.
      /// </summary>
      private void BrowseMessagesReplyFolder()
      {
         BrowseHandler lBH = new BrowseHandler();
         if (!string.IsNullOrWhiteSpace(this.ArchiveFolderMessageReply) && Directory.Exists(this.ArchiveFolderMessageReply))
         {
            lBH.InitialDirectory = this.ArchiveFolderMessageReply;
         }
         if (lBH.FolderBrowserDialog())
         {
            this.ArchiveFolderMessageReply = lBH.SelectedLocation;
         }

      }

      /// <summary>
      /// Same flow as BrowseOriginalFolder, reading and writing ArchiveFolderExported; it is
      /// reached through BrowseImportedFolderCommand.
      /// </summary>
      private void BrowseExportedFolder()
      {
         BrowseHandler lBH = new BrowseHandler();
         if (!string.IsNullOrWhiteSpace(this.ArchiveFolderExported) && Directory.Exists(this.ArchiveFolderExported))
         {
            lBH.InitialDirectory = this.ArchiveFolderExported;
         }
         if (lBH.FolderBrowserDialog())
         {
            this.ArchiveFolderExported = lBH.SelectedLocation;
         }

      }

      /// <summary>
      /// Same flow as BrowseOriginalFolder, reading and writing ArchiveFolderError.
      /// </summary>
      private void BrowseErrorFolder()
      {
         BrowseHandler lBH = new BrowseHandler();
         if (!string.IsNullOrWhiteSpace(this.ArchiveFolderError) && Directory.Exists(this.ArchiveFolderError))
         {
            lBH.InitialDirectory = this.ArchiveFolderError;
         }
         if (lBH.FolderBrowserDialog())
         {
            this.ArchiveFolderError = lBH.SelectedLocation;
         }

      }

      #region Commands

      /// <summary>
      /// Builds this node's context menu through the base helper, passing false for all four of its
      /// flags.
      /// </summary>
      public override void ComposeContextMenu()
      {
		  base.ComposeContextMenuFields(false, false, false, false);
      }

      #endregion

      #endregion

   }
}
