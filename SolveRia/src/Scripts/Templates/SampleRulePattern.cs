using CECommon.Structures;

/// <summary>
/// A rule pattern script: IsMatch says whether the imported file or mail matches.
/// </summary>
public class SampleRulePattern
{
    public bool IsMatch(ImportInfo info)
    {
        return true;
    }
}
