namespace CECommon
{
    /// <summary>
    /// The program the designer runs as. Members come with the parts that use them.
    /// </summary>
    public enum ExecutionModes
    {
        Designer,
        Desktop,
        CaptureEntry
    }
}
