namespace CECommon.Interfaces
{
    /// <summary>
    /// How an extraction field's value is searched: by a locator of the kind with the same value
    /// in LocatorTypes, or (negative values) without a locator. Extraction and classification
    /// fields name the kinds in two ways: the second names are the same values.
    /// </summary>
    public enum SearchTypes
    {
        Inherited = -3,
        ExternalData = -2,
        Fixed = -1,
        Text = LocatorTypes.Format,
        Lut = LocatorTypes.TableLocator,
        Database = LocatorTypes.Database,
        Function = LocatorTypes.Function,
        Class = LocatorTypes.Classification,
        SelectionList = LocatorTypes.SelectionList,
        Default = LocatorTypes.Barcode,
        Classification = LocatorTypes.Zone,
        Email = LocatorTypes.Script,
        Chunk = LocatorTypes.Combo,
        Trainable = LocatorTypes.Trainable,
        Invoice = LocatorTypes.Invoice,
        Nlp = LocatorTypes.Nlp,
        OpenAIBarcode = LocatorTypes.Person,
        MailHeader = LocatorTypes.MailHeader,
        ActiveBarcode = LocatorTypes.Signature,
        SelectionListModel = LocatorTypes.SelectionListModel,
        OnnxClassifier = LocatorTypes.OnnxClassifier,
        None = Fixed,
        Database1 = ExternalData,
        Zone = Text,
        Table = Lut,
        FunctionFile = Function,
        Mail = Default,
        Field = Classification,
        Header1 = Email,
        Header2 = Chunk,
        NLP = Nlp,
        Best = OpenAIBarcode,
        EmailHeader = MailHeader,
        VMI = OnnxClassifier
    }
}
