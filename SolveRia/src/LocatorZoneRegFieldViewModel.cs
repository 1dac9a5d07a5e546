/*
 * Edits one registration field of a zone locator template and can find its registration mark again
 * on the current image. Pattern and the OCR profile selector write through to the
 * IZoneLocatorRegField that the base item view model holds as Settings. Property changes are
 * announced only when a value actually changes. ResetPositionCommand runs recognition on
 * CurrentImage for this field and, on success, moves the mark view model to the position found.
 */
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using CECommon.Structures;
using CECommonUI;
using System.Threading;
using System.Collections.Generic;

namespace SolveRia
{
    public class LocatorZoneRegFieldViewModel : LocatorZoneItemViewModel
    {
        ProfileStringSelectViewModel recognitionSettingsVm;
        Telerik.Windows.Controls.DelegateCommand resetPositionCommand;

        public LocatorZoneRegFieldViewModel(int imgWidth, int imgHeight, CECommon.Interfaces.IZoneLocatorRegField field, List<CECommon.Interfaces.IZoneLocatorItem> fields, string currentImage, LocatorZoneRegFieldMarkViewModel markVm, ZoneLocatorTemplateDialogViewModel parent)
            : base(imgWidth, imgHeight, field, fields, currentImage, parent)
        {
            Type = CECommon.Interfaces.ZoneLocatorFieldTypes.RegistrationField;
            MarkVm = markVm;
            // The field must be a ZoneLocatorRegField; otherwise the as cast yields null and
            // reading OcrZoneSettings throws a NullReferenceException.
            RecognitionSettingsVm = new ProfileStringSelectViewModel("Ocr Settings", CEImport.Settings.ProfilesCollection.OcrZoneSettingsProfiles, (Field as ZoneLocatorRegField).OcrZoneSettings, typeof(OcrZoneSettingsViewModel), Field, this);
        }

        /// <summary>
        /// Null when Settings does not implement IZoneLocatorRegField; every member below reads
        /// through this property.
        /// </summary>
        public CECommon.Interfaces.IZoneLocatorRegField Field => Settings as CECommon.Interfaces.IZoneLocatorRegField;
        public LocatorZoneRegFieldMarkViewModel MarkVm
        {
            get;
            set;
        }

        public string Pattern
        {
            get => Field.Pattern;
            set
            {
                // A null stored pattern always counts as a change, so assigning null over a null
                // pattern still stores it and raises PropertyChanged.
                if (Field.Pattern == null || !Field.Pattern.Equals(value))
                {
                    Field.Pattern = value;
                    OnPropertyChanged("Pattern");
                }
            }
        }

        public ProfileStringSelectViewModel RecognitionSettingsVm
        {
            get
            {
                return recognitionSettingsVm;
            }
            set
            {
                if (recognitionSettingsVm != value)
                {
                    recognitionSettingsVm = value;
                    OnPropertyChanged("RecognitionSettingsVm");
                }
            }
        }

        public Telerik.Windows.Controls.DelegateCommand ResetPositionCommand
        {
            get
            {
                if (resetPositionCommand == null)
                    resetPositionCommand = new Telerik.Windows.Controls.DelegateCommand(p => ResetPosition(), p => { return true; });
                return resetPositionCommand;
            }
        }

        void ResetPosition()
        {
            CancellationTokenSource cancelTokenSource = new CancellationTokenSource();
            try
            {
                // Item1 of the returned tuple carries the location found, and Item2 is text that
                // is appended to whichever popup message follows.
                var recogResult = new CEActRecognition.Engines.ZoneEngineAbbyy(new ConsoleProgress<ProgressMessage>(data => SendMessage(data)), 0, cancelTokenSource.Token).GetRegistrationPointPosition(CurrentImage, Field);
                if (recogResult.Item1 != null)
                {
                    // LocX and LocY are assigned as they are to the mark's XPerc and YPerc.
                    MarkVm.XPerc = recogResult.Item1.LocX;
                    MarkVm.YPerc = recogResult.Item1.LocY;
                    MessageHandler.SendPopupMessage(Properties.Resources.Message_RegistrationFound_Title, Properties.Resources.Message_RegistrationFound + recogResult.Item2);
                    return;
                }
                MessageHandler.SendPopupError(Properties.Resources.Message_RegistrationNotFound_Title, Properties.Resources.Message_RegistrationNotFound + recogResult.Item2);
            }
            catch (System.Exception error)
            {
                // Any exception from building the engine or from recognition is shown as a popup
                // error instead of escaping the command.
                MessageHandler.SendPopupError(Properties.Resources.Message_Error_RegistrationFailed_Title, Properties.Resources.Message_Error_RegistrationFailed + error.Message);
            }
        }

        void SendMessage(ProgressMessage data)
        {
        }
    }
}
