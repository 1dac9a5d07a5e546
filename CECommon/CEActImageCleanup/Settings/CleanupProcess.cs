namespace CEActImageCleanup.Settings
{
    /// <summary>
    /// What cleans an image: the settings of the profile, a predefined process or a command-line program.
    /// </summary>
    public enum CleanupProcess
    {
        Internal,
        Predefined,
        CmdLine
    }
}
