namespace CECommon.Structures
{
    /// <summary>
    /// A character of a recognised word, and whether the recognition doubts it.
    /// </summary>
    public class OcrChar
    {
        public bool IsSuspicious { get; set; }
    }
}
