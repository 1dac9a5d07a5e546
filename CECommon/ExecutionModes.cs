namespace CECommon
{
    /// <summary>
    /// The kind of program the libraries run in.
    /// </summary>
    public enum ExecutionModes
    {
        Desktop,
        Designer,
        CaptureEntry
    }
}
