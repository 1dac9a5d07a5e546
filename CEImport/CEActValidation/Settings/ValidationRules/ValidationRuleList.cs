using CECommon.Interfaces;

namespace CEActValidation.Settings.ValidationRules
{
    /// <summary>
    /// A rule of the List kind. Members come with the parts that use them.
    /// </summary>
    [Serializable]
    public class ValidationRuleList : ValidationRuleBase
    {
        public override ValidationRuleTypes ValidationRuleType => ValidationRuleTypes.List;
    }
}
