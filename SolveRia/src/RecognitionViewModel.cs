/*
 * Shows a recognition profile as four selectors, one for each kind of profile it uses. Each
 * selector takes its list from ProfilesCollection, the view model type used to edit the chosen
 * profile, and this profile's settings.
 */
using CEActRecognition.Settings;
using CECommon.Settings;
using CECommonUI;
using CEImport.Settings;

namespace SolveRia
{
    /// <summary>
    /// View model for a profile of the recognition activity: the OCR, barcode, advanced cleanup
    /// and PDF export profiles it runs, each chosen and edited through its selector.
    /// </summary>
    public class RecognitionViewModel : SettingsProfileViewModel
    {
        public RecognitionViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
            // The four selectors are built once, here, on the profile passed in; their properties
            // have no setters.
            OcrSettingsVm = new ProfileStringSelectViewModel("Ocr Settings", ProfilesCollection.OcrSettingsProfiles, null, typeof(OcrSettingsViewModel), Settings, this);
            BarcodeSettingsVm = new ProfileStringSelectViewModel("Barcode Settings", ProfilesCollection.BarcodeSettingsProfiles, null, typeof(BarcodeSettingsViewModel), Settings, this);
            ImageCleanupAdvancedSettingsVm = new ProfileStringSelectViewModel(Properties.Resources.ImageCleanUpView_Title, ProfilesCollection.ImageCleanupAdvancedSettingsProfiles, null, typeof(ImageCleanupAdvancedSettingsViewModel), Settings, this);
            PdfExportSettingsVm = new ProfileStringSelectViewModel(Properties.Resources.PDFExportSettings_Title, ProfilesCollection.PdfExportSettingsProfiles, null, typeof(PdfExportSettingsViewModel), Settings, this);
        }

        /// <summary>
        /// Casts on each read; a profile of another type makes the cast throw.
        /// </summary>
        public RecognitionSettings Settings => (RecognitionSettings)SelectedProfile;

        public ProfileStringSelectViewModel OcrSettingsVm { get; }

        public ProfileStringSelectViewModel BarcodeSettingsVm { get; }

        public ProfileStringSelectViewModel ImageCleanupAdvancedSettingsVm { get; }

        public ProfileStringSelectViewModel PdfExportSettingsVm { get; }
    }
}
