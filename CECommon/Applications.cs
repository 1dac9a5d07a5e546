namespace CECommon
{
    /// <summary>
    /// What a rule applies to: files or mails. Callers spell each one two ways (the rule screen
    /// Default/Brateria, the pattern trees File/Mail): the second spelling is the same value. As
    /// the application (plug-in) a configuration is made for, files are document capture
    /// (Capture, Invoices) and mails message archiving (Archive, Messages).
    /// </summary>
    public enum Applications
    {
        File,
        Mail,
        ImportConnector,
        // The plug-in the designer or a service runs as (Global.LoadedPlugin).
        Kofax,
        Default = File,
        Brateria = Mail,
        Capture = File,
        Invoices = File,
        Archive = Mail,
        Messages = Mail
    }
}
