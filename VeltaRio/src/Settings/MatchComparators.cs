namespace VeltaRio.Settings
{
    /// <summary>
    /// Where the match object must be found in the text: anywhere, as the whole text, at its
    /// start or at its end.
    /// </summary>
    public enum MatchComparators
    {
        Contains,
        Equals,
        StartsWith,
        EndsWith
    }
}
