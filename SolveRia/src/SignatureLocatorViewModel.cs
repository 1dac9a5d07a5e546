/*
 * Exposes a SignatureLocator's settings as bindable properties that read from and write to the
 * locator returned by Settings, each raising a change notification under its own name. HostAddress
 * and MaxTimeOut notify only on a real change. TimeToLive turns zero into 1800000 and
 * ConfidenceLevel clamps into 0..1, and both can notify even when the stored value stays the same.
 */
using VeltaRio.Settings.ExtractionTypes;
using VeltaRio.Settings.Locators;

namespace SolveRia
{
    public class SignatureLocatorViewModel : BaseLocatorViewModel
    {
        public SignatureLocatorViewModel( BaseLocator locator ) : base( locator )
        {

        }

        public SignatureLocator Settings
        {
            // Precondition: the constructor's locator must be a SignatureLocator, or this as-cast
            // yields null and every accessor below dereferences null.
            get { return Locator as SignatureLocator; }
        }

        public string HostAddress
        {
            get { return Settings.HostAddress; }
            set
            {
                if ( Settings.HostAddress != value )
                {
                    Settings.HostAddress = value;
                    OnPropertyChanged( "HostAddress" );
                }
            }
        }

        public int MaxTimeOut
        {
            get { return Settings.MaxTimeOut; }
            set
            {
                if ( Settings.MaxTimeOut != value )
                {
                    Settings.MaxTimeOut = value;
                    OnPropertyChanged( "MaxTimeOut" );
                }
            }
        }

        public int TimeToLive
        {
            get { return Settings.TimeToLive; }
            set
            {
                // Zero is replaced by 1800000; any other value is stored when it differs from the
                // current one.
                if ( value == 0 )
                {
                    Settings.TimeToLive = 1800000;
                    // This notification fires even when the stored value was already 1800000.
                    OnPropertyChanged( "TimeToLive" );
                }

                else if ( Settings.TimeToLive != value )
                {
                    Settings.TimeToLive = value;
                    OnPropertyChanged( "TimeToLive" );
                }
            }
        }
        public double ConfidenceLevel
        {
            get { return Settings.ConfidenceLevel; }
            set
            {
                // Clamps into 0.0..1.0, so 1.5 is stored as 1.0, -0.2 as 0.0, and 0.75 as given.
                if ( value > 1.0 )
                { Settings.ConfidenceLevel = 1.0; }
                else if ( value < 0.0 )
                {
                    Settings.ConfidenceLevel = 0.0;
                }
                else
                {
                    Settings.ConfidenceLevel = value;
                }
                // Raised on every set, including when the clamped value equals the current one.
                OnPropertyChanged( "ConfidenceLevel" );
            }
        }
    }
}
