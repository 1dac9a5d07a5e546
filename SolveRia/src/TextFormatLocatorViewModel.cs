/*
 * Edits a text format locator. The constructor creates the OCR settings profile selector and the
 * anchors view model, and makes the XLS maximum row count visible in the region view.
 * LocatorOcrType reads and writes the FormatLocator, and ShowRecogSettings depends on it, so
 * recognition settings show for every OCR type except Xpdf.
 */
using VeltaRio.Settings.ExtractionTypes;
using CECommon.Interfaces;
using CEImport.Settings;
using System.Windows;

namespace SolveRia
{
    public class TextFormatLocatorViewModel : BaseFormatLocatorViewModel
    {
        public TextFormatLocatorViewModel( BaseLocator locator ) : base( locator )
        {
            // Precondition: the locator must be a FormatLocator, or this cast yields null and its
            // OcrSettings access throws.
            RecognitionSettingsVm = new ProfileStringSelectViewModel( "Ocr Settings", ProfilesCollection.OcrSettingsProfiles, ( Locator as FormatLocator ).OcrSettings, typeof( OcrSettingsViewModel ), Locator, this );
            LocatorAnchorsVm = new LocatorAnchorsViewModel( locator );

            RegionVm.XlsMaxRowCountVisibility = Visibility.Visible;
        }

        public LocatorOcrTypes LocatorOcrType
        {
            get { return ( Locator as FormatLocator ).LocatorOcrType; }
            set
            {
                if ( ( Locator as FormatLocator ).LocatorOcrType != value )
                {
                    ( Locator as FormatLocator ).LocatorOcrType = value;
                    OnPropertyChanged( "LocatorOcrType" );
                    // ShowRecogSettings is derived from LocatorOcrType, so bindings are told to
                    // re-read it after each change.
                    OnPropertyChanged( "ShowRecogSettings" );
                }
            }
        }

        public override bool ShowRecogSettings
        {
            get { return LocatorOcrType != LocatorOcrTypes.Xpdf; }
        }

        public override Visibility PerformOcrVisibility
        {
            get { return Visibility.Visible; }
        }

        public LocatorAnchorsViewModel LocatorAnchorsVm { get; set; }
    }
}
