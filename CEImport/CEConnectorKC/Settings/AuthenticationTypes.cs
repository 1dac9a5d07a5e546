using System.ComponentModel;

namespace CEConnectorKC.Settings
{
    /// <summary>
    /// How the export logs on to Kofax Capture: as the Windows user, or with a Kofax
    /// Capture user and password.
    /// </summary>
    public enum AuthenticationTypes
    {
        [Description("Windows user")]
        Basic,
        [Description("Kofax Capture user")]
        KCPasswordBased
    }
}
