namespace CEActValidation.Settings
{
    /// <summary>
    /// A validation profile validates the fields itself (Single), maps each document type to a
    /// profile of its own (Multiple), or is such a profile of a document type (DocumentType).
    /// </summary>
    public enum ValidationProfileTypes
    {
        Single,
        Multiple,
        DocumentType
    }
}
