namespace VeltaRio.Settings
{
    /// <summary>
    /// How a pattern's match object is read: as a regular expression, as fixed text, or as the
    /// name of a dictionary.
    /// </summary>
    public enum MatchObjectTypes
    {
        Regex,
        Fixed,
        Dictionary
    }
}
