/*
 * Zone-template item for a barcode field: it marks itself as a barcode zone and offers a profile
 * selector over the barcode zone settings profiles, bound to the field's current
 * BarcodeZoneSettings.
 */
using CECommon.Interfaces;
using CECommonUI;
using CEImport.Settings;
using System.Collections.Generic;
using System.Linq;

namespace SolveRia;

public class LocatorZoneBarcodeFieldViewModel : LocatorZoneItemViewModel
{
    private ProfileStringSelectViewModel recognitionSettingsVm;

    public LocatorZoneBarcodeFieldViewModel(int imgWidth, int imgHeight, IZoneLocatorItem field, List<IZoneLocatorItem> fields, string srcFile, ZoneLocatorTemplateDialogViewModel parent)
        : base(imgWidth, imgHeight, field, fields, srcFile, parent)
    {
        Type = ZoneLocatorFieldTypes.Barcode;
        // Field is read here, so the base constructor must already have set Settings.
        RecognitionSettingsVm = new ProfileStringSelectViewModel("Barcode Settings",
                    ProfilesCollection.BarcodeZoneSettingsProfiles, Field.BarcodeZoneSettings, typeof(BarcodeZoneSettingsViewModel), Field, this);
    }

    /// <summary>
    /// Null when Settings is not a ZoneLocatorBarcodeField.
    /// </summary>
    public VeltaRio.Settings.ZoneLocatorBarcodeField Field { get { return Settings as VeltaRio.Settings.ZoneLocatorBarcodeField; } }
    public ProfileStringSelectViewModel RecognitionSettingsVm {
        get { return recognitionSettingsVm; }
        set
        {
            if(recognitionSettingsVm != value)
            {
                recognitionSettingsVm = value;
                OnPropertyChanged("RecognitionSettingsVm");
            }
        }
    }

    protected override void ShowTestResult()
    {
        // Lists the first value of each result, joined with ", "; results whose first values are
        // "A1" and "B2" show "A1, B2".
        MessageHandler.SendPopupMessage(Properties.Resources.Message_TextZoneTest_Title, Properties.Resources.Message_TextZoneTest
                + string.Join(", ", Settings.Results.Select(p => p[0].Value)));
    }
}
