namespace CECommon.Interfaces
{
    /// <summary>
    /// Kind of a validation rule.
    /// </summary>
    public enum ValidationRuleTypes
    {
        Normal,
        Simple,
        RegEx,
        Range,
        Lookup,
        Addressing,
        DomainList,
        CheckDigit,
        Service,
        SelectionList,
        SelectionListModel,
        Barcode,
        Script,
        Invoice
    }
}
