namespace CECommon.Structures
{
    /// <summary>
    /// Kind of a progress message. Some kinds are spelled two ways by their callers: the second
    /// spelling is the same value.
    /// </summary>
    public enum ProgressTypes
    {
        Information,
        Error,
        Warning,
        Block,
        Debug,
        Message,
        Info = Information,
        Normal = Information,
        Status = Information,
        WARNING = Warning,
        Blocked = Block,
        Verbose = Debug,
        UPDATE_FEEDBACK = Message,
        Basic,
        Detailed,
        FailedFile,
        List,
        // Logging levels the designer offers for a configuration.
        Highlevel,
        Default
    }
}
