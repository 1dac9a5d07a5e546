namespace CEActMailNotification.Settings
{
    /// <summary>
    /// How notification mails are sent: to an SMTP server or through Exchange (EWS or Graph).
    /// </summary>
    public enum OutgoingMailTypes
    {
        Smtp,
        Exchange
    }
}
