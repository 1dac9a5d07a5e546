/*
 * Lets a tree item pick one settings profile from a list, store the chosen profile's Id on a
 * parent settings object, and open an editing dialog for that profile. The parent object is the
 * source of truth. Reading SelectedProfile asks GetProfileFromParent for the stored Id and
 * resolves it against the list through ProfilesCollection.LoadSettings. Setting it writes the Id
 * back through LinkProfileToParent. Which Id property is read or written depends on both the
 * parent's runtime type and the runtime type of the first profile in the list. EditProfile opens a
 * modal SettingsDialog on a copy of the selected profile and, once the dialog closes, reselects
 * the profile whose Id the dialog's settings object ends with.
 */
using CECommon.Interfaces;
using CECommon.Settings;
using CEImport.Settings;
using CECommonUI;
using Telerik.Windows.Controls;
using SolveRia.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SolveRia
{
    /// <summary>
    /// Tree node for one profile reference. The SelectedProfile setter and getter only round-trip
    /// when LinkProfileToParent and GetProfileFromParent map the same parent and profile types to
    /// the same property, so a mapping added to one of them must be added to the other.
    /// </summary>
    public class ProfileStringSelectViewModel : TreeViewItemViewModel
    {
        #region Private Members

        /// <summary>
        /// Created lazily by EditProfileCommand on first read and reused afterwards.
        /// </summary>
        private DelegateCommand editProfileCommand;

        /// <summary>
        /// Candidate profiles. Every mapping below inspects only the element at index 0 to decide
        /// which kind of profile this node selects. The list must therefore be non-empty, because
        /// indexing an empty List throws ArgumentOutOfRangeException, and its first element's type
        /// stands for the whole list.
        /// </summary>
        protected List<SettingsProfile> settingsProfiles;
        /// <summary>
        /// Cached selection. The SelectedProfile getter overwrites it on every read with the
        /// profile resolved from the parent, so its main role is the setter's change check.
        /// </summary>
        protected SettingsProfile selectedProfile;
        /// <summary>
        /// Settings object that owns the Id properties. Its runtime type picks the case in
        /// LinkProfileToParent and GetProfileFromParent, and a type matched by no case makes both
        /// methods do nothing.
        /// </summary>
        protected internal object parentObject;
        /// <summary>
        /// Type handed to Activator.CreateInstance in EditProfile. It needs a public constructor
        /// accepting the profile copy and this view model as its two arguments, and it must be
        /// castable to SettingsProfileViewModel, or EditProfile throws.
        /// </summary>
        protected Type viewModelType;
        #endregion
        #region Constructor
        /// <summary>
        /// Stores the references as given, with no copy and no null check. Nothing is read from the
        /// parent until SelectedProfile is first accessed.
        /// </summary>
        public ProfileStringSelectViewModel(string name, List<SettingsProfile> settingsProfiles, SettingsProfile selectedProfile, Type viewModelType, object parentObject, TreeViewItemViewModel parent)
        : base(parent, false, name)
        {
            this.settingsProfiles = settingsProfiles;
            this.selectedProfile = selectedProfile;
            Name = name;
            this.viewModelType = viewModelType;
            this.parentObject = parentObject;
        }
        #endregion


        #region Public Properties

        /// <summary>
        /// Goes through the SelectedProfile getter, so it reflects the Id currently stored on the
        /// parent rather than the cached field. A null lookup result makes this throw
        /// NullReferenceException.
        /// </summary>
        public string ProfileName 
        {
            get
            {
                return SelectedProfile.Name;
            }
        }

        /// <summary>
        /// Returns a fresh List built by ToList on every read, so callers that add or remove items
        /// change only their copy, not the field. The profiles inside are the same instances.
        /// </summary>
        public List<SettingsProfile> SettingsProfiles
        {
            get
            {
                return settingsProfiles.ToList();
            }
        }

        /// <summary>
        /// The getter is not a plain read: every access re-resolves the selection from the parent's
        /// stored Id. A change made directly on the parent object is therefore seen on the next
        /// read without any notification.
        /// </summary>
        public SettingsProfile SelectedProfile
        {
            get
            {
                // Example: the parent is a TifSettings and settingsProfiles[0] is a
                // TifCompressionSettings. GetProfileFromParent returns tif.CompressionSettingsId,
                // and that Id goes to LoadSettings together with a copy of the list.
                selectedProfile = ProfilesCollection.LoadSettings(GetProfileFromParent(), SettingsProfiles);
                return selectedProfile;
            }
            // Null is ignored and leaves both the field and the parent unchanged.
            set
            {
                // Compares references against the cached field. EditProfile nulls the field first
                // so that reassigning the same instance still passes this check.
                if (value != null && selectedProfile != value)
                {
                    selectedProfile = value;
                    // Writes the new Id onto the parent before notifying. A binding that rereads
                    // SelectedProfile in response then resolves the new Id rather than the old
                    // one.
                    LinkProfileToParent(value.Id);
                    OnPropertyChanged("SelectedProfile");
                }
            }
        }
        #endregion
        #region ICommand

        /// <summary>
        /// Bound command for the edit action. Its can-execute predicate always returns true, so the
        /// command is never disabled.
        /// </summary>
        public DelegateCommand EditProfileCommand
        {
            get
            {
                if (editProfileCommand == null)
                {
                    // The command parameter p is ignored, and EditProfile is always called with
                    // false.
                    editProfileCommand = new DelegateCommand(
                        p =>
                        {
                            EditProfile(false);
                        },
                        p => true);
                }
                return editProfileCommand;

            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Runs synchronously and blocks in ShowDialog until the user closes the dialog; the steps
        /// after that reconcile this node with whatever the dialog ended on. It needs a resolvable
        /// selection and at least one open application window.
        /// </summary>
        protected void EditProfile(bool isProfileSelecting)
        {
            // Reports the edit through MessageHandler, using the name of the profile as currently
            // resolved from the parent.
            MessageHandler.SendMessage(String.Format(Properties.Resources.Message_EditProfile, SelectedProfile.Name));
            // The dialog works on the result of LoadSettingsCopy for the selected Id rather than
            // on the selected instance itself.
            SettingsProfile profileCopy = ProfilesCollection.LoadSettingsCopy(SelectedProfile.Id, SettingsProfiles);
            List<object> constructorParams = new List<object>() { profileCopy, this };
            // The two-element argument array decides which constructor Activator.CreateInstance
            // looks for. A viewModelType without a matching public constructor throws
            // MissingMethodException, and one not deriving from SettingsProfileViewModel fails the
            // cast with InvalidCastException.
            SettingsProfileViewModel childProfileViewModel = (SettingsProfileViewModel)Activator.CreateInstance(viewModelType, constructorParams.ToArray());
            SettingsDialog dialog = new SettingsDialog();
            // Passes the field itself, not the SettingsProfiles copy, together with this node's
            // Name; the second argument is null.
            SettingsDialogViewModel settingsDialogViewModel = new SettingsDialogViewModel(childProfileViewModel, null, Name, settingsProfiles);
            dialog.DataContext = settingsDialogViewModel;
            // Subscribed once per dialog. The handler unsubscribes itself, so each dialog instance
            // calls it at most once.
            dialog.PreviewClosed += Dialog_PreviewClosed;
            // Uses the first window in Application.Current.Windows as owner, and that same index
            // is reactivated when the dialog closes.
            dialog.Owner = System.Windows.Application.Current.Windows[0];
            // Caps the dialog at 80% of the primary screen, for example 1536 by 864 on a 1920 by
            // 1080 screen.
            dialog.MaxWidth = SystemParameters.PrimaryScreenWidth * 0.8;
            dialog.MaxHeight = SystemParameters.PrimaryScreenHeight * 0.8;
            dialog.ShowDialog();
            // Tells bindings to reread SettingsProfiles, which hands them a new copy that includes
            // any change made to the list while the dialog was open.
            OnPropertyChanged("SettingsProfiles");
            // Clearing the field guarantees the setter below sees a different reference. It
            // therefore relinks the parent and raises SelectedProfile even when the dialog ends on
            // the same profile.
            selectedProfile = null;
            // The dialog's settings object must implement IGuidIdentified or the cast throws. Its
            // Id is looked up in settingsProfiles and assigned through the setter, which writes
            // that Id back onto the parent. If the lookup yields null, the setter skips everything
            // and the field stays null until the next getter read.
            SelectedProfile = ProfilesCollection.LoadSettings(((IGuidIdentified)settingsDialogViewModel.SettingsVm.SettingsObject).Id, settingsProfiles);
        }

        /// <summary>
        /// Runs when the dialog is about to close and only restores focus; it never sets anything
        /// on e, so the close goes ahead.
        /// </summary>
        private void Dialog_PreviewClosed(object sender, WindowPreviewClosedEventArgs e)
        {
            (sender as SettingsDialog).PreviewClosed -= Dialog_PreviewClosed;

            // Brings the owner window back to the foreground after the modal dialog.
            Application.Current.Windows[0].Activate();
        }

        /// <summary>
        /// Writes guid into the Id property of parentObject that matches the kind of profile in
        /// settingsProfiles; combinations not listed are ignored without error. The method is
        /// virtual, so subclasses can replace the mapping, and GetProfileFromParent has to be kept
        /// as its mirror.
        /// </summary>
        protected virtual void LinkProfileToParent(Guid guid)
        {
            // Guarded cases: each applies only when both the parent type and the type of
            // settingsProfiles[0] match. The first case tests an interface, so any parent
            // implementing IExportSettings is covered.
            switch (parentObject)
            {
                case IExportSettings exportSettings when settingsProfiles[0] is IAuthenticationSettings:
                    exportSettings.AuthenticationSettingsId = guid;
                    break;
                // Email notification and main error handling parents both take an outgoing mail
                // profile, each in its own property.
                case CEActMailNotification.Settings.EmailNotificationSettings emailNotification when settingsProfiles[0] is CEActMailNotification.Settings.OutgoingMailSettings:
                    emailNotification.OutgoingMailSettingsId = guid;
                    break;
                case MainErrorHandlingSettings errorSettings when settingsProfiles[0] is CEActMailNotification.Settings.OutgoingMailSettings:
                    errorSettings.OutgoingMailSettingsErrorId = guid;
                    break;
                // PdfExportTypeSettings sits in the first switch here but in the second switch of
                // GetProfileFromParent. Since both switches run in each method, this pair still
                // writes and reads OcrSettingsId.
                case CEActRecognition.Settings.PdfExportTypeSettings pdfExportSettings when settingsProfiles[0] is CEActRecognition.Settings.OcrSettings:
                    pdfExportSettings.OcrSettingsId = guid;
                    break;
            }
            // Runs after the first switch whether or not that switch matched, so a parent matched
            // by both switches is written twice. Within this switch the first matching case wins.
            // An unguarded case such as PdfSettings claims every parent of that type; if its inner
            // switch finds no matching profile type, nothing is written and later cases are not
            // tried.
            switch (parentObject)
            {
                case CEActFileConverter.Settings.PdfSettings pdf:
                    // Switching on the profile type lets one parent hold several profile
                    // references, one property per profile kind.
                    switch (settingsProfiles[0])
                    {
                        case CEActRecognition.Settings.PdfExportSettings:
                            pdf.PdfExportSettingsId = guid;
                            break;
                        case CEActImageCleanup.Settings.CleanupSettings:
                            pdf.ImageCleanupSettingsId = guid;
                            break;
                    }
                    break;
                case CEActFileConverter.Settings.TifSettings tif:
                    switch (settingsProfiles[0])
                    {
                        case CEActFileConverter.Settings.TifCompressionSettings:
                            tif.CompressionSettingsId = guid;
                            break;
                        case CEActImageCleanup.Settings.CleanupSettings:
                            tif.ImageCleanupSettingsId = guid;
                            break;
                    }
                    break;
                case CEActFileConverter.Settings.JpegSettings jpeg:
                    switch (settingsProfiles[0])
                    {
                        case CEActFileConverter.Settings.JpegCompressionSettings:
                            jpeg.CompressionSettingsId = guid;
                            break;
                        case CEActImageCleanup.Settings.CleanupSettings:
                            jpeg.ImageCleanupSettingsId = guid;
                            break;
                    }
                    break;

                // OCR and barcode parents can reference each other. An OcrSettings parent stores a
                // BarcodeSettings profile in IncludedBarcodeSettingsId, and a BarcodeSettings
                // parent stores an OcrSettings profile in IncludedOcrSettingsId.
                case CEActRecognition.Settings.OcrSettings ocr:
                    switch (settingsProfiles[0])
                    {
                        case CEActImageCleanup.Settings.CleanupSettings:
                            ocr.ImageCleanupSettingsId = guid;
                            break;
                        case CEActImageCleanup.Settings.CleanupAdvancedSettings:
                            ocr.ImageCleanupAdvancedSettingsId = guid;
                            break;
                        case CEActRecognition.Settings.BarcodeSettings:
                            ocr.IncludedBarcodeSettingsId = guid;
                            break;
                    }
                    break;

                case CEActRecognition.Settings.BarcodeSettings barcode:
                    switch (settingsProfiles[0])
                    {
                        case CEActImageCleanup.Settings.CleanupSettings:
                            barcode.ImageCleanupSettingsId = guid;
                            break;
                        case CEActImageCleanup.Settings.CleanupAdvancedSettings:
                            barcode.ImageCleanupAdvancedSettingsId = guid;
                            break;
                        case CEActRecognition.Settings.OcrSettings:
                            barcode.IncludedOcrSettingsId = guid;
                            break;
                    }
                    break;
                // Zone-level recognition parents and blank page removal accept only a
                // CleanupAdvancedSettings list. With any other list the guard fails and matching
                // moves on to the next case.
                case CEActRecognition.Settings.IcrSettings icr when settingsProfiles[0] is CEActImageCleanup.Settings.CleanupAdvancedSettings:
                    icr.ImageCleanupAdvancedSettingsId = guid;
                    break;
                case CEActRecognition.Settings.OmrSettings omr when settingsProfiles[0] is CEActImageCleanup.Settings.CleanupAdvancedSettings:
                    omr.ImageCleanupAdvancedSettingsId = guid;
                    break;
                case CEActRecognition.Settings.BarcodeZoneSettings barcodeZoneSettings when settingsProfiles[0] is CEActImageCleanup.Settings.CleanupAdvancedSettings:
                    barcodeZoneSettings.ImageCleanupAdvancedSettingsId = guid;
                    break;
                case CEActRecognition.Settings.OcrZoneSettings ocrZoneSettings when settingsProfiles[0] is CEActImageCleanup.Settings.CleanupAdvancedSettings:
                    ocrZoneSettings.ImageCleanupAdvancedSettingsId = guid;
                    break;
                case CEActImageCleanup.Settings.Filters.BlankPageRemoval removeBlank when settingsProfiles[0] is CEActImageCleanup.Settings.CleanupAdvancedSettings:
                    removeBlank.ImageCleanupAdvancedSettingsId = guid;
                    break;
                // Extraction locators of these kinds store an OCR profile Id. BarcodeLocator
                // instead takes a barcode profile, and ZoneLocator takes an advanced cleanup
                // profile.
                case VeltaRio.Settings.ExtractionTypes.FormatLocator formatLocator when settingsProfiles[0] is CEActRecognition.Settings.OcrSettings:
                    formatLocator.OcrSettingsId = guid;
                    break;
                case VeltaRio.Settings.ExtractionTypes.BarcodeLocator barcodeLocator when settingsProfiles[0] is CEActRecognition.Settings.BarcodeSettings:
                    barcodeLocator.BarcodeSettingsId = guid;
                    break;
                case VeltaRio.Settings.ExtractionTypes.DatabaseLocator databaseLocator when settingsProfiles[0] is CEActRecognition.Settings.OcrSettings:
                    databaseLocator.OcrSettingsId = guid;
                    break;
                case VeltaRio.Settings.ExtractionTypes.FunctionFileLocator functionFileLocator when settingsProfiles[0] is CEActRecognition.Settings.OcrSettings:
                    functionFileLocator.OcrSettingsId = guid;
                    break;
                case VeltaRio.Settings.ExtractionTypes.ClassLocator classLocator when settingsProfiles[0] is CEActRecognition.Settings.OcrSettings:
                    classLocator.OcrSettingsId = guid;
                    break;
                case VeltaRio.Settings.ExtractionTypes.OnnxClassifierLocator onnxLocator when settingsProfiles[0] is CEActRecognition.Settings.OcrSettings:
                    onnxLocator.OcrSettingsId = guid;
                    break;
                case VeltaRio.Settings.ExtractionTypes.NlpLocator nlpLocator when settingsProfiles[0] is CEActRecognition.Settings.OcrSettings:
                    nlpLocator.OcrSettingsId = guid;
                    break;
                case VeltaRio.Settings.ExtractionTypes.PersonLocator personLocator when settingsProfiles[0] is CEActRecognition.Settings.OcrSettings:
                    personLocator.OcrSettingsId = guid;
                    break;
                case VeltaRio.Settings.ExtractionTypes.ZoneLocator zoneLocator when settingsProfiles[0] is CEActImageCleanup.Settings.CleanupAdvancedSettings:
                    zoneLocator.ImageCleanupAdvancedSettingsId = guid;
                    break;
                // Zone field parents: the OMR and barcode fields each accept one profile kind,
                // while a text field can hold both an OcrZoneSettings reference and an IcrSettings
                // reference.
                case VeltaRio.Settings.ZoneLocatorOmrField omrField when settingsProfiles[0] is CEActRecognition.Settings.OmrSettings:
                    omrField.OmrSettingsId = guid;
                    break;
                case VeltaRio.Settings.ZoneLocatorBarcodeField barcodeField when settingsProfiles[0] is CEActRecognition.Settings.BarcodeZoneSettings:
                    barcodeField.BarcodeZoneSettingsId = guid;
                    break;
                case VeltaRio.Settings.ZoneLocatorTextField textField:
                    switch (settingsProfiles[0])
                    {
                        case CEActRecognition.Settings.OcrZoneSettings:
                            textField.OcrZoneSettingsId = guid;
                            break;
                        case CEActRecognition.Settings.IcrSettings:
                            textField.IcrSettingsId = guid;
                            break;
                    }
                    break;
                case VeltaRio.Settings.ZoneLocatorRegField regField when settingsProfiles[0] is CEActRecognition.Settings.OcrZoneSettings:
                    regField.OcrZoneSettingsId = guid;
                    break;
                // RecognitionSettings holds five profile references, chosen by the type of the
                // first profile. A list of any other type leaves it unchanged.
                case CEActRecognition.Settings.RecognitionSettings recognitionSettings:
                    switch (settingsProfiles[0])
                    {
                        case CEActRecognition.Settings.OcrSettings:
                            recognitionSettings.OcrSettingsId = guid;
                            break;
                        case CEActRecognition.Settings.BarcodeSettings:
                            recognitionSettings.BarcodeSettingsId = guid;
                            break;
                        case CEActImageCleanup.Settings.CleanupAdvancedSettings:
                            recognitionSettings.ImageCleanupAdvancedSettingsId = guid;
                            break;
                        case CEActRecognition.Settings.PdfExportSettings:
                            recognitionSettings.PdfExportSettingsId = guid;
                            break;
                        case CEActZoneRemoval.Settings.ZoneRemovalSettings:
                            recognitionSettings.ZoneRemovalSettingsId = guid;
                            break;
                    }
                    break;
                // An import account parent stores a StufImportSettings profile Id.
                case CEImport.Settings.BaseAccountSettings accountSettings when settingsProfiles[0] is CEActStuf.Settings.StufImportSettings:
                    accountSettings.StufImportSettingsId = guid;
                    break;
                // A ZoneSelectionSettings parent keeps an ExtInfoExportSettings profile in the
                // property XlsExportSettingsId.
                case CEActZoneSelection.Settings.ZoneSelectionSettings zoneselectionSettings when settingsProfiles[0] is CEActExtInfoExport.Settings.ExtInfoExportSettings:
                    zoneselectionSettings.XlsExportSettingsId = guid;
                    break;
            }
        }

        /// <summary>
        /// Reverse of LinkProfileToParent: reads the Id property of parentObject that corresponds
        /// to the kind of profile in settingsProfiles. It is called on every SelectedProfile read,
        /// including those made through ProfileName and EditProfile.
        /// </summary>
        protected virtual Guid GetProfileFromParent()
        {
            // new Guid() equals Guid.Empty. It is returned unchanged when no case assigns a value,
            // and SelectedProfile then passes it to LoadSettings.
            var result = new Guid();
            // Same guarded cases as the first switch of LinkProfileToParent except
            // PdfExportTypeSettings, which is handled in the second switch below.
            switch (parentObject)
            {
                case IExportSettings exportSettings when settingsProfiles[0] is IAuthenticationSettings:
                    result = exportSettings.AuthenticationSettingsId;
                    break;
                case CEActMailNotification.Settings.EmailNotificationSettings emailNotification when settingsProfiles[0] is CEActMailNotification.Settings.OutgoingMailSettings:
                    result = emailNotification.OutgoingMailSettingsId;
                    break;
                case MainErrorHandlingSettings errorSettings when settingsProfiles[0] is CEActMailNotification.Settings.OutgoingMailSettings:
                    result = errorSettings.OutgoingMailSettingsErrorId;
                    break;
            }
            // Runs after the first switch, so when a parent matches a case in both switches, the
            // value read here replaces the earlier one.
            switch (parentObject)
            {
                case CEActFileConverter.Settings.PdfSettings pdf:
                    switch (settingsProfiles[0])
                    {
                        case CEActRecognition.Settings.PdfExportSettings:
                            result = pdf.PdfExportSettingsId;
                            break;
                        case CEActImageCleanup.Settings.CleanupSettings:
                            result = pdf.ImageCleanupSettingsId;
                            break;
                    }
                    break;
                case CEActFileConverter.Settings.TifSettings tif:
                    switch (settingsProfiles[0])
                    {
                        case CEActFileConverter.Settings.TifCompressionSettings:
                            result = tif.CompressionSettingsId;
                            break;
                        case CEActImageCleanup.Settings.CleanupSettings:
                            result = tif.ImageCleanupSettingsId;
                            break;
                    }
                    break;
                case CEActFileConverter.Settings.JpegSettings jpeg:
                    switch (settingsProfiles[0])
                    {
                        case CEActFileConverter.Settings.JpegCompressionSettings:
                            result = jpeg.CompressionSettingsId;
                            break;
                        case CEActImageCleanup.Settings.CleanupSettings:
                            result = jpeg.ImageCleanupSettingsId;
                            break;
                    }
                    break;
                // Counterpart of the PdfExportTypeSettings case in the first switch of
                // LinkProfileToParent.
                case CEActRecognition.Settings.PdfExportTypeSettings pdfExportSettings when settingsProfiles[0] is CEActRecognition.Settings.OcrSettings:
                    result = pdfExportSettings.OcrSettingsId;
                    break;

                // Unguarded: an OcrSettings parent always ends here, and a profile type outside
                // the three inner cases leaves result at Guid.Empty.
                case CEActRecognition.Settings.OcrSettings ocr:
                    switch (settingsProfiles[0])
                    {
                        case CEActImageCleanup.Settings.CleanupSettings:
                            result = ocr.ImageCleanupSettingsId;
                            break;
                        case CEActImageCleanup.Settings.CleanupAdvancedSettings:
                            result = ocr.ImageCleanupAdvancedSettingsId;
                            break;
                        case CEActRecognition.Settings.BarcodeSettings:
                            result = ocr.IncludedBarcodeSettingsId;
                            break;
                    }
                    break;

                case CEActRecognition.Settings.BarcodeSettings barcode:
                    switch (settingsProfiles[0])
                    {
                        case CEActImageCleanup.Settings.CleanupSettings:
                            result = barcode.ImageCleanupSettingsId;
                            break;
                        case CEActImageCleanup.Settings.CleanupAdvancedSettings:
                            result = barcode.ImageCleanupAdvancedSettingsId;
                            break;
                        // Mirrors the IncludedOcrSettingsId write in LinkProfileToParent.
                        case CEActRecognition.Settings.OcrSettings ocrSettings:
                            result = barcode.IncludedOcrSettingsId;
                            break;
                    }
                    break;
                case CEActRecognition.Settings.IcrSettings icr when settingsProfiles[0] is CEActImageCleanup.Settings.CleanupAdvancedSettings:
                    result = icr.ImageCleanupAdvancedSettingsId;
                    break;
                case CEActRecognition.Settings.OmrSettings omr when settingsProfiles[0] is CEActImageCleanup.Settings.CleanupAdvancedSettings:
                    result = omr.ImageCleanupAdvancedSettingsId;
                    break;
                case CEActRecognition.Settings.BarcodeZoneSettings barcodeZoneSettings when settingsProfiles[0] is CEActImageCleanup.Settings.CleanupAdvancedSettings:
                    result = barcodeZoneSettings.ImageCleanupAdvancedSettingsId;
                    break;
                case CEActRecognition.Settings.OcrZoneSettings ocrZoneSettings when settingsProfiles[0] is CEActImageCleanup.Settings.CleanupAdvancedSettings:
                    result = ocrZoneSettings.ImageCleanupAdvancedSettingsId;
                    break;
                case CEActImageCleanup.Settings.Filters.BlankPageRemoval removeBlank when settingsProfiles[0] is CEActImageCleanup.Settings.CleanupAdvancedSettings:
                    result = removeBlank.ImageCleanupAdvancedSettingsId;
                    break;

                case VeltaRio.Settings.ExtractionTypes.FormatLocator formatLocator when settingsProfiles[0] is CEActRecognition.Settings.OcrSettings:
                    result = formatLocator.OcrSettingsId;
                    break;
                case VeltaRio.Settings.ExtractionTypes.BarcodeLocator barcodeLocator when settingsProfiles[0] is CEActRecognition.Settings.BarcodeSettings:
                    result = barcodeLocator.BarcodeSettingsId;
                    break;
                case VeltaRio.Settings.ExtractionTypes.DatabaseLocator databaseLocator when settingsProfiles[0] is CEActRecognition.Settings.OcrSettings:
                    result = databaseLocator.OcrSettingsId;
                    break;
                case VeltaRio.Settings.ExtractionTypes.FunctionFileLocator functionFileLocator when settingsProfiles[0] is CEActRecognition.Settings.OcrSettings:
                    result = functionFileLocator.OcrSettingsId;
                    break;
                case VeltaRio.Settings.ExtractionTypes.ClassLocator classLocator when settingsProfiles[0] is CEActRecognition.Settings.OcrSettings:
                    result = classLocator.OcrSettingsId;
                    break;
                case VeltaRio.Settings.ExtractionTypes.OnnxClassifierLocator onnxLocator when settingsProfiles[0] is CEActRecognition.Settings.OcrSettings:
                    result = onnxLocator.OcrSettingsId;
                    break;
                case VeltaRio.Settings.ExtractionTypes.NlpLocator nlpLocator when settingsProfiles[0] is CEActRecognition.Settings.OcrSettings:
                    result = nlpLocator.OcrSettingsId;
                    break;
                case VeltaRio.Settings.ExtractionTypes.PersonLocator personLocator when settingsProfiles[0] is CEActRecognition.Settings.OcrSettings:
                    result = personLocator.OcrSettingsId;
                    break;
                case VeltaRio.Settings.ZoneLocatorOmrField omrField when settingsProfiles[0] is CEActRecognition.Settings.OmrSettings:
                    result = omrField.OmrSettingsId;
                    break;
                // Text fields return whichever of their two Ids matches the profile type.
                case VeltaRio.Settings.ZoneLocatorTextField textField:
                    switch (settingsProfiles[0])
                    {
                        case CEActRecognition.Settings.OcrZoneSettings:
                            result = textField.OcrZoneSettingsId;
                            break;
                        case CEActRecognition.Settings.IcrSettings:
                            result = textField.IcrSettingsId;
                            break;
                    }
                    break;
                    // These three cases come in a different order than in LinkProfileToParent.
                    // Order only matters if one parent type derives from another type listed
                    // earlier, in which case the earlier case wins.
                    case VeltaRio.Settings.ZoneLocatorBarcodeField barcodeField when settingsProfiles[0] is CEActRecognition.Settings.BarcodeZoneSettings:
                    result = barcodeField.BarcodeZoneSettingsId;
                    break;
                    case VeltaRio.Settings.ExtractionTypes.ZoneLocator zoneLocator when settingsProfiles[0] is CEActImageCleanup.Settings.CleanupAdvancedSettings:
                    result = zoneLocator.ImageCleanupAdvancedSettingsId;
                    break;
                    case VeltaRio.Settings.ZoneLocatorRegField regField when settingsProfiles[0] is CEActRecognition.Settings.OcrZoneSettings:
                    result = regField.OcrZoneSettingsId;
                    break;
                // Same five profile kinds as in LinkProfileToParent, read instead of written.
                case CEActRecognition.Settings.RecognitionSettings recognitionSettings:
                    switch (settingsProfiles[0])
                    {
                        case CEActRecognition.Settings.OcrSettings:
                            result = recognitionSettings.OcrSettingsId;
                            break;
                        case CEActRecognition.Settings.BarcodeSettings:
                            result = recognitionSettings.BarcodeSettingsId;
                            break;
                        case CEActImageCleanup.Settings.CleanupAdvancedSettings:
                            result = recognitionSettings.ImageCleanupAdvancedSettingsId;
                            break;
                        case CEActRecognition.Settings.PdfExportSettings:
                            result = recognitionSettings.PdfExportSettingsId;
                            break;
                        case CEActZoneRemoval.Settings.ZoneRemovalSettings:
                            result = recognitionSettings.ZoneRemovalSettingsId;
                            break;
                    }
                    break;
                case CEImport.Settings.BaseAccountSettings accountSettings when settingsProfiles[0] is CEActStuf.Settings.StufImportSettings:
                    result = accountSettings.StufImportSettingsId;
                    break;
                // Reads the first profile through the SettingsProfiles property, which copies the
                // list first but yields the same first element.
                case CEActZoneSelection.Settings.ZoneSelectionSettings zoneselectionSettings when SettingsProfiles[0] is CEActExtInfoExport.Settings.ExtInfoExportSettings:
                    result = zoneselectionSettings.XlsExportSettingsId;
                    break;
            }
            // Guid.Empty unless one of the cases above assigned a value.
            return result;
        }








        #endregion
        
        }
}
