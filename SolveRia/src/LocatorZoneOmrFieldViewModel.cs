/*
 * Adds OMR (mark recognition) settings to a zone: a selectable OMR settings profile and the values
 * returned for a marked or unmarked box. The return-value setters write to every selected OMR zone
 * at once. After a test run, the override reads the engine's results from Settings and shows them
 * in a popup.
 */
using VeltaRio.Settings;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using CEImport.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CEActRecognition.Engines;
using CEScriptingUI;

namespace SolveRia
{
    public class LocatorZoneOmrFieldViewModel : LocatorZoneItemViewModel
    {
        private ProfileStringSelectViewModel recognitionSettingsVm;

        public LocatorZoneOmrFieldViewModel(int imgWidth, int imgHeight, IZoneLocatorItem fld, List<IZoneLocatorItem> fields, string srcFile, ZoneLocatorTemplateDialogViewModel parent) : base(imgWidth, imgHeight, fld, fields, srcFile, parent)
        {
            Type = ZoneLocatorFieldTypes.OmrField;
            // The selector lists the shared OMR settings profiles and starts from the profile name
            // stored on this field; the field and this view model are also passed to the selector.
            RecognitionSettingsVm = new ProfileStringSelectViewModel("Omr Settings", ProfilesCollection.OmrSettingsProfiles, Field.OmrSettings, typeof(OmrSettingsViewModel), Field, this);
        }

        /// <summary>
        /// Null when Settings is not a ZoneLocatorOmrField.
        /// </summary>
        public ZoneLocatorOmrField Field => Settings as ZoneLocatorOmrField;
        public ProfileStringSelectViewModel RecognitionSettingsVm
        {
            get { return recognitionSettingsVm; }
            set { if (recognitionSettingsVm != value) { recognitionSettingsVm = value; OnPropertyChanged(); } }

        }
        public string ReturnValueTrue
        {
            get { return Field.ReturnValueTrue; }
            set
            {
                // Writes to every selected OMR zone in the parent, skipping selected zones of
                // other types.
                foreach (LocatorZoneOmrFieldViewModel @field in parent.SelectedItems.Where(p => p is LocatorZoneOmrFieldViewModel))
                {
                    if (@field.Field.ReturnValueTrue != value)
                    {
                        @field.Field.ReturnValueTrue = value;
                        @field.OnPropertyChanged();
                    }
                }
            }
        }

        public string ReturnValueFalse
        {
            get { return Field.ReturnValueFalse; }
            set
            {
                foreach (LocatorZoneOmrFieldViewModel @field in parent.SelectedItems.Where(p => p is LocatorZoneOmrFieldViewModel))
                {
                    if (@field.Field.ReturnValueFalse != value)
                    {
                        @field.Field.ReturnValueFalse = value;
                        @field.OnPropertyChanged();
                    }
                }
            }
        }

        protected override void ShowTestResult()
        {
            // Joins the first value of each result set with ", " and then adds the fill percentage
            // of the first result set only. For example, results [[v1], [v2]] give "v1, v2 -
            // Fill%: " plus the first set's fill value. Empty results throw, and the base TestZone
            // reports the error.
            MessageHandler.SendPopupMessage(Properties.Resources.Message_TextZoneTest_Title, Properties.Resources.Message_TextZoneTest + string.Join(", ", Settings.Results.Select(p => p[0].Value)) + " - Fill%: " + Settings.Results.Select(p => p[0].OmrFillPerc).ElementAt(0).ToString());
        }
    }
}
