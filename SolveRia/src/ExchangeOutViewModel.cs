/*
 * Exposes the Exchange outgoing mail settings (proxy, domain, protocol, authentication and app
 * registration values) to the view. Every change is written straight through to the shared
 * Settings object from the base class. Setting the protocol, the authentication type, the Graph
 * authentication type or Windows authentication re-raises the seven Visibility properties, so the
 * view shows only the fields that apply to the current combination. None of those Visibility
 * values is stored; each is recomputed from Settings on every read, partly through four private
 * helpers.
 */
using CEActMailNotification.Settings;
using CECommon;
using CECommon.Settings;
using System.Collections.Generic;
using System.Windows;

namespace SolveRia
{
    public class ExchangeOutViewModel : OutgoingMailConnectionTypeViewModel
    {
        /// <summary>
        /// The profile must be an OutgoingMailSettings, because every property here reads it
        /// through the base class's cast.
        /// </summary>
        public ExchangeOutViewModel(SettingsProfile profile, OutgoingMailTypes connectionType) : base(profile, connectionType) { }

        public string ProxyHostName
        {
            get { return Settings.ProxyHostName; }
            set
            {
                Settings.ProxyHostName = value;
                OnPropertyChanged(nameof(ProxyHostName));
            }
        }

        public int ProxyPort
        {
            get { return Settings.ProxyPort; }
            set
            {
                Settings.ProxyPort = value;
                OnPropertyChanged(nameof(ProxyPort));
            }
        }

        public string Domain
        {
            get { return Settings.Domain; }
            set
            {
                Settings.Domain = value;
                OnPropertyChanged(nameof(Domain));
            }
        }

        /// <summary>
        /// Only a real change updates the setting. It matters for IsUserVisible, because under EWS
        /// with Basic the user field is hidden while Windows authentication is on.
        /// </summary>
        public bool IsWindowsAuthentication
        {
            get { return Settings.IsWindowsAuthentication; }
            set
            {
                if (value != Settings.IsWindowsAuthentication)
                {
                    Settings.IsWindowsAuthentication = value;
                    OnAuthenticationLayoutChanged();
                    OnPropertyChanged(nameof(IsWindowsAuthentication));
                }
            }
        }

        public ExchangeMailProtocols ExchangeMailProtocol
        {
            get { return Settings.ExchangeMailProtocol; }
            set
            {
                if (value != Settings.ExchangeMailProtocol)
                {
                    Settings.ExchangeMailProtocol = value;
                    OnAuthenticationLayoutChanged();
                    OnPropertyChanged(nameof(ExchangeMailProtocol));
                }
            }
        }

        /// <summary>
        /// This setter has no equality check, unlike its neighbours. Every assignment, even of the
        /// same value, updates Settings and raises all the layout notifications.
        /// </summary>
        public ExchangeAuthTypes ExchangeAuthType
        {
            get { return Settings.ExchangeAuthType; }
            set
            {
                Settings.ExchangeAuthType = value;
                OnAuthenticationLayoutChanged();
                OnPropertyChanged(nameof(ExchangeAuthType));
            }
        }

        public MsGraphAuthTypes MsGraphAuthType
        {
            get { return Settings.MsGraphAuthType; }
            set
            {
                if (value != Settings.MsGraphAuthType)
                {
                    Settings.MsGraphAuthType = value;
                    OnAuthenticationLayoutChanged();
                    OnPropertyChanged(nameof(MsGraphAuthType));
                }
            }
        }

        /// <summary>
        /// Each read calls EnumHelper afresh for the key/value pairs that the view binds its
        /// selection lists to.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> ExchangeMailProtocolsList { get { return EnumHelper.GetAllValuesAndDescriptions<ExchangeMailProtocols>(); } }
        public static IEnumerable<KeyValuePair<string, string>> ExchangeAuthTypesList { get { return EnumHelper.GetAllValuesAndDescriptions<ExchangeAuthTypes>(); } }
        public static IEnumerable<KeyValuePair<string, string>> MsGraphAuthTypesList { get { return EnumHelper.GetAllValuesAndDescriptions<MsGraphAuthTypes>(); } }

        public string ClientId
        {
            get { return Settings.ClientId; }
            set
            {
                if (value != Settings.ClientId)
                {
                    Settings.ClientId = value;
                    OnPropertyChanged(nameof(ClientId));
                }
            }
        }

        /// <summary>
        /// Write-only: the view can store the secret but never read it back through this model, and
        /// no change notification is raised.
        /// </summary>
        public string ClientSecret { set { Settings.ClientSecret = value; } }

        public string TenantId
        {
            get { return Settings.TenantId; }
            set
            {
                if (value != Settings.TenantId)
                {
                    Settings.TenantId = value;
                    OnPropertyChanged(nameof(TenantId));
                }
            }
        }

        /// <summary>
        /// Example: with EWS and Basic selected and Windows authentication off, IsEwsProtocol,
        /// IsBasicAuth and IsUserVisible are Visible. IsMsGraphProtocol, IsTenantVisible,
        /// IsClientSecretVisible and IsGraphDeviceCodeVisible are Collapsed.
        /// </summary>
        public Visibility IsEwsProtocol { get { return Settings.ExchangeMailProtocol == ExchangeMailProtocols.Ews ? Visibility.Visible : Visibility.Collapsed; } }
        public Visibility IsMsGraphProtocol { get { return Settings.ExchangeMailProtocol == ExchangeMailProtocols.MsGraph ? Visibility.Visible : Visibility.Collapsed; } }
        public Visibility IsBasicAuth { get { return Settings.ExchangeMailProtocol == ExchangeMailProtocols.Ews && Settings.ExchangeAuthType == ExchangeAuthTypes.Basic ? Visibility.Visible : Visibility.Collapsed; } }
        public Visibility IsUserVisible { get { return (IsEwsUserVisible() || IsMsGraphUserVisible()) ? Visibility.Visible : Visibility.Collapsed; } }
        /// <summary>
        /// Tenant shows for EWS with OAuth2 or client credentials, and for every Graph
        /// authentication type.
        /// </summary>
        public Visibility IsTenantVisible { get { return (IsEwsTenantVisible() || Settings.ExchangeMailProtocol == ExchangeMailProtocols.MsGraph) ? Visibility.Visible : Visibility.Collapsed; } }
        /// <summary>
        /// Example: Graph with client credentials shows the tenant and the client secret but hides
        /// the user field. Under Graph the user field appears only for Delegated.
        /// </summary>
        public Visibility IsClientSecretVisible { get { return (IsEwsTenantVisible() || IsMsGraphClientSecretVisible()) ? Visibility.Visible : Visibility.Collapsed; } }
        public Visibility IsGraphDeviceCodeVisible { get { return Settings.ExchangeMailProtocol == ExchangeMailProtocols.MsGraph && Settings.MsGraphAuthType == MsGraphAuthTypes.DelegatedDeviceCode ? Visibility.Visible : Visibility.Collapsed; } }

        /// <summary>
        /// Reads IsWindowsAuthentication, which is why toggling that flag must also re-raise the
        /// layout properties.
        /// </summary>
        private bool IsEwsUserVisible() => Settings.ExchangeMailProtocol == ExchangeMailProtocols.Ews &&
            (Settings.ExchangeAuthType == ExchangeAuthTypes.OAuth2 || (Settings.ExchangeAuthType == ExchangeAuthTypes.Basic && !IsWindowsAuthentication));

        private bool IsMsGraphUserVisible() => Settings.ExchangeMailProtocol == ExchangeMailProtocols.MsGraph && Settings.MsGraphAuthType == MsGraphAuthTypes.Delegated;

        private bool IsEwsTenantVisible() => Settings.ExchangeMailProtocol == ExchangeMailProtocols.Ews &&
            (Settings.ExchangeAuthType == ExchangeAuthTypes.OAuth2 || Settings.ExchangeAuthType == ExchangeAuthTypes.ClientCredentials);

        private bool IsMsGraphClientSecretVisible() => Settings.ExchangeMailProtocol == ExchangeMailProtocols.MsGraph && Settings.MsGraphAuthType == MsGraphAuthTypes.ClientCredentials;

        /// <summary>
        /// Called after any setting that feeds the Visibility properties. A new Visibility property
        /// must be added here, or the view will not refresh it.
        /// </summary>
        private void OnAuthenticationLayoutChanged()
        {
            OnPropertyChanged(nameof(IsEwsProtocol));
            OnPropertyChanged(nameof(IsMsGraphProtocol));
            OnPropertyChanged(nameof(IsBasicAuth));
            OnPropertyChanged(nameof(IsTenantVisible));
            OnPropertyChanged(nameof(IsUserVisible));
            OnPropertyChanged(nameof(IsClientSecretVisible));
            OnPropertyChanged(nameof(IsGraphDeviceCodeVisible));
        }
    }
}
