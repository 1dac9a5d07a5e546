using CECommon.Interfaces;

namespace CEActValidation.Settings.ValidationRules
{
    /// <summary>
    /// A rule of the Function kind. Members come with the parts that use them.
    /// </summary>
    [Serializable]
    public class ValidationRuleFunction : ValidationRuleBase
    {
        public override ValidationRuleTypes ValidationRuleType => ValidationRuleTypes.Function;
    }
}
