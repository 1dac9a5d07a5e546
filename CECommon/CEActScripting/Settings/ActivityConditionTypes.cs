namespace CEActScripting.Settings
{
    /// <summary>
    /// When an activity handles a document: always, or when its script says so.
    /// </summary>
    public enum ActivityConditionTypes
    {
        AlwaysRuleActivity,
        ScriptType
    }
}
