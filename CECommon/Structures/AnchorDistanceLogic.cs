namespace CECommon.Structures
{
    /// <summary>
    /// How an anchor's distance is applied: at most, exactly or at least that far.
    /// </summary>
    public enum AnchorDistanceLogic
    {
        Minimum,
        Exact,
        Maximum
    }
}
