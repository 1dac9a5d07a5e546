namespace CECommon.Interfaces
{
    /// <summary>
    /// Level of an extraction field: one value per batch or one per document.
    /// </summary>
    public enum FieldTypes
    {
        Batch,
        Document,
        Normal = Document,
        Value = Document,
        DocumentField = Document,
        BatchField = Batch,
        TextField = Normal,
        DocumentType,
        kCeBooleanField
    }
}
