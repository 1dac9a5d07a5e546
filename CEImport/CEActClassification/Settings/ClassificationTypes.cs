namespace CEActClassification.Settings
{
    /// <summary>
    /// What a classification pattern looks at. The new pattern names the kind that looks at
    /// nothing Document: the same value as All.
    /// </summary>
    public enum ClassificationTypes
    {
        All,
        Classifier,
        Field,
        Locator,
        FileName,
        Index,
        Origin,
        Script,
        Document = All
    }
}
