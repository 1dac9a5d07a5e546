namespace CECommon.Interfaces
{
    /// <summary>
    /// Kind of a locator. The designer's extraction fields name some kinds otherwise: those
    /// names are the same values.
    /// </summary>
    public enum LocatorTypes
    {
        Format,
        TableLocator,
        Database,
        Function,
        Classification,
        SelectionList,
        Barcode,
        Zone,
        Script,
        Combo,
        Trainable,
        Invoice,
        Nlp,
        Person,
        MailHeader,
        Signature,
        SelectionListModel,
        OnnxClassifier,
        Tag,
        Set,
        Custom,
        Text = Format,
        Lut = TableLocator,
        Class = Classification,
        Default = Barcode,
        Email = Script,
        Chunk = Combo,
        OpenAIBarcode = Person,
        ActiveBarcode = Signature
    }
}
