namespace CECommon
{
    /// <summary>
    /// What a rule applies to: files or mails. Callers spell each one two ways (the rule screen
    /// Default/Brateria, the pattern trees File/Mail): the second spelling is the same value.
    /// </summary>
    public enum Applications
    {
        File,
        Mail,
        Default = File,
        Brateria = Mail,
        // The plug-in the designer or a service runs as (Global.LoadedPlugin).
        Kofax
    }
}
