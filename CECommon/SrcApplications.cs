namespace CECommon
{
    /// <summary>
    /// The application a rule runs in. Members come with the parts that use them.
    /// </summary>
    public enum SrcApplications
    {
        Undefined
    }
}
