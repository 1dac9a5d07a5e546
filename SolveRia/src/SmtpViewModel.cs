/*
 * Adds nothing to the shared outgoing mail base; SMTP uses only its common server fields.
 */
using CEActMailNotification.Settings;
using CECommon.Settings;

namespace SolveRia
{
    public class SmtpViewModel : OutgoingMailConnectionTypeViewModel
    {
        public SmtpViewModel(SettingsProfile profile, OutgoingMailTypes connectionType) : base(profile, connectionType) { }
    }
}
