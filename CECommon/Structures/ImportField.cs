namespace CECommon.Structures
{
    /// <summary>
    /// A named value that came with a document when it was imported.
    /// </summary>
    public class ImportField
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
