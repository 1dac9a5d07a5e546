namespace VeltaRio.Settings
{
    /// <summary>
    /// Kind of PDF a pattern counts: password protected, signed, or holding text.
    /// </summary>
    public enum PatternTypePdfTypes
    {
        Protected,
        Signed,
        Text
    }
}
