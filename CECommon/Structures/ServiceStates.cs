namespace CECommon.Structures
{
    /// <summary>
    /// State of a service as recorded in its database row.
    /// </summary>
    public enum ServiceStates
    {
        Unknown,
        Stopped,
        Starting,
        Running,
        Polling,
        Idle
    }
}
