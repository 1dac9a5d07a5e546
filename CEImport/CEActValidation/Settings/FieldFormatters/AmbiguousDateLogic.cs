namespace CEActValidation.Settings.FieldFormatters
{
    /// <summary>
    /// What a date formatter does with a value that its formats read as different dates:
    /// take the date of the first format that reads it, or leave the value as it is.
    /// </summary>
    public enum AmbiguousDateLogic
    {
        FirstFormat,
        Invalid
    }
}
