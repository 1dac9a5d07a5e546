namespace CEScripting
{
    /// <summary>
    /// Kinds of scripts; each has its folder in the scripting solution.
    /// </summary>
    public enum ScriptTypes
    {
        GlobalFunctions,
        SelectionListClassification,
        FlowConditions,
        ActivityConditions,
        FileImport,
        Conversion,
        Classification,
        RulePatterns
    }
}
