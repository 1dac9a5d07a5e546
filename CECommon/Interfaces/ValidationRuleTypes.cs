namespace CECommon.Interfaces
{
    /// <summary>
    /// The kinds of validation rule, one value each. The validation field grid names the kinds
    /// in another vocabulary: those names are the same values.
    /// </summary>
    public enum ValidationRuleTypes
    {
        Simple,
        Regex,
        List,
        Lookup,
        Date,
        Function,
        Script,
        Invoice,
        Normal,
        Range,
        Addressing,
        DomainList,
        CheckDigit,
        Service,
        SelectionList,
        SelectionListModel,
        Barcode,
        SearchRM = Lookup,
        Regexp = Regex,
        InvoiceValidation = Invoice,
        Sage50 = Simple,
        Sage200 = List,
        AX = Date,
        Calculation = Function,
        Computation = Script,
        RegEx = Regex
    }
}
