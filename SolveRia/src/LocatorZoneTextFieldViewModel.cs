/*
 * Edits one text field of a zone locator template: its default value, cell count and OCR zone
 * profile. All of these are stored on the ZoneLocatorTextField that the base item view model holds
 * as Settings. DefaultValue is applied across the dialog's current selection rather than to this
 * field alone. ShowTestResult turns the first recognition result into a popup showing its value
 * and a per-character confidence pattern.
 */
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using CECommon.Structures;
using CECommonUI;
using System.Linq;
using System.Collections.Generic;

namespace SolveRia
{
    public class LocatorZoneTextFieldViewModel : LocatorZoneItemViewModel
    {
        ProfileStringSelectViewModel recognitionSettingsVmOcrZone;
        ProfileStringSelectViewModel recognitionSettingsVmIcr;

        public LocatorZoneTextFieldViewModel(int imgWidth, int imgHeight, CECommon.Interfaces.IZoneLocatorItem field, List<CECommon.Interfaces.IZoneLocatorItem> fields, string srcFile, ZoneLocatorTemplateDialogViewModel parent)
            : base(imgWidth, imgHeight, field, fields, srcFile, parent)
        {
            Type = CECommon.Interfaces.ZoneLocatorFieldTypes.TextField;
            // Field must be non-null here because its OcrZoneSettings is read; the as cast in
            // Field yields null when Settings is not a ZoneLocatorTextField.
            RecognitionSettingsVmOcrZone = new ProfileStringSelectViewModel("Ocr Settings", CEImport.Settings.ProfilesCollection.OcrZoneSettingsProfiles, Field.OcrZoneSettings, typeof(OcrZoneSettingsViewModel), Field, this);
        }

        public ZoneLocatorTextField Field => Settings as ZoneLocatorTextField;

        public string DefaultValue
        {
            get => Field.DefaultValue;
            set
            {
                // Writes the value to every selected text field. With no text field
                // selected, nothing is stored. Outside the template dialog (no parent), only this
                // field is written.
                foreach (var item in parent?.SelectedItems.Where(p => p is LocatorZoneTextFieldViewModel) ?? [this])
                {
                    // The Where filter admits only text field view models, so this cast cannot
                    // fail.
                    var dropdownItem = (LocatorZoneTextFieldViewModel)item;
                    // Compared per item, so only fields whose value actually changes are written
                    // and notified.
                    if (dropdownItem.Field.DefaultValue == null || !dropdownItem.Field.DefaultValue.Equals(value))
                    {
                        dropdownItem.Field.DefaultValue = value;
                        dropdownItem.OnPropertyChanged("DefaultValue");
                    }
                }
            }
        }

        public int CellCount
        {
            get => Field.CellCount;
            set
            {
                if (Field.CellCount != value)
                {
                    Field.CellCount = value;
                    OnPropertyChanged("CellCount");
                }
            }
        }

        public ProfileStringSelectViewModel RecognitionSettingsVmOcrZone
        {
            get
            {
                return recognitionSettingsVmOcrZone;
            }
            set
            {
                if (recognitionSettingsVmOcrZone != value)
                {
                    recognitionSettingsVmOcrZone = value;
                    OnPropertyChanged("RecognitionSettingsVmOcrZone");
                }
            }
        }

        public ProfileStringSelectViewModel RecognitionSettingsVmIcr
        {
            get
            {
                return recognitionSettingsVmIcr;
            }
            set
            {
                if (recognitionSettingsVmIcr != value)
                {
                    recognitionSettingsVmIcr = value;
                    OnPropertyChanged("RecognitionSettingsVmIcr");
                }
            }
        }

        protected override void ShowTestResult()
        {
            // Reads the first entry of Results[0]; if that sequence is empty, First throws
            // InvalidOperationException. Each word becomes a string of digits, 0 for a suspicious
            // character and 1 otherwise, with words separated by spaces. For example, words "AB"
            // and "C" with B suspicious give "10 1".
            MessageHandler.SendPopupMessage(
                Properties.Resources.Message_TextZoneTest_Title,
                string.Format(
                    Properties.Resources.Message_TextZoneConfidence,
                    Settings.Results[0].First().Value,
                    string.Join(" ", Settings.Results[0].First().Line.Words.Select(p => string.Join("", p.Chars.Select(q => q.IsSuspicious ? 0 : 1))))));
        }
    }
}
