/*
 * Specialises the format-locator view model for barcode locators by supplying a profile selector
 * for their barcode settings.
 */
namespace SolveRia
{
    using CECommon.Interfaces;
    using VeltaRio.Settings.ExtractionTypes;
    using System.Xml.Serialization;
    using System.Windows;
    using Telerik.Windows.Data;
    using CEImport.Settings;
    using CECommonUI;

    public class BarcodeFormatLocatorViewModel : BaseFormatLocatorViewModel
    {
        public BarcodeFormatLocatorViewModel(BaseLocator locator) : base(locator)
        {
            // Expects a BarcodeLocator, since the selector starts from that locator's
            // BarcodeSettings and edits them with BarcodeSettingsViewModel.
            RecognitionSettingsVm = new ProfileStringSelectViewModel("Barcode Settings", ProfilesCollection.BarcodeSettingsProfiles, (Locator as BarcodeLocator).BarcodeSettings, typeof(BarcodeSettingsViewModel), Locator, this);
        }
    }
}
