namespace CEActValidation
{
    /// <summary>
    /// Where a combo box takes its choices from.
    /// </summary>
    public enum ComboboxContentTypes
    {
        Dictionary,
        Database
    }
}
