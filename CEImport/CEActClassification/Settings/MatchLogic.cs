namespace CEActClassification.Settings
{
    /// <summary>
    /// What a classification pattern does: a condition (Match; RegEx is its other name) whose
    /// children apply when it holds, or a result that gives the document type.
    /// </summary>
    public enum MatchLogic
    {
        Match,
        Result,
        RegEx = Match
    }
}
