using System.Collections.Generic;
using CEActRecognition.Settings;
using CECommon.Settings;
using CECommonUI;
using SolveRia.Helper_Classes;

namespace SolveRia
{
    /// <summary>
    /// View model for the barcode settings of a zone: the barcode types looked for.
    /// </summary>
    public class BarcodeZoneSettingsViewModel : RecognitionSettingsViewModel
    {
        public BarcodeZoneSettingsViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
        }

        public BarcodeZoneSettings Settings => (BarcodeZoneSettings)SelectedProfile;

        public List<CheckedListItem<string>> BarcodeTypes => BarcodeSettingsViewModel.BarcodeTypesOf(Settings.BarcodeEngineSettings);

        /// <summary>
        /// Zone settings have no engine selection, so there is nothing to rebuild.
        /// </summary>
        public override void RefreshEngine()
        {
        }
    }
}
