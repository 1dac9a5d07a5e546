namespace CECommon.Structures
{
    /// <summary>
    /// An object an import has already taken in, so that the same import passes it by.
    /// </summary>
    public class ImportedObject
    {
        public string Id { get; set; }
    }
}
