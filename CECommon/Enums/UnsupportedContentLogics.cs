namespace CECommon.Enums
{
    /// <summary>
    /// What happens to a file of a format the conversion profile does not name.
    /// </summary>
    public enum UnsupportedContentLogics
    {
        Keep,
        Error
    }
}
