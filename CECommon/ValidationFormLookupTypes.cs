namespace CECommon
{
    /// <summary>
    /// What a lookup button of a validation form looks up. Members come with the parts that use
    /// them.
    /// </summary>
    public enum ValidationFormLookupTypes
    {
        Employees
    }
}
