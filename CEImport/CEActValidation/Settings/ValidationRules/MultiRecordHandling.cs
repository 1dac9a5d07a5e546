namespace CEActValidation.Settings.ValidationRules
{
    /// <summary>
    /// Whether a value found in more than one record of a lookup rule's database is valid.
    /// </summary>
    public enum MultiRecordHandling
    {
        Valid,
        Invalid
    }
}
