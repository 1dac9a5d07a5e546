using System.ComponentModel;

namespace VeltaRio.Settings
{
    /// <summary>
    /// How a counted number is compared with a pattern's count.
    /// </summary>
    public enum CompareLogic
    {
        [Description("=")]
        Equal,
        [Description("<>")]
        NotEqual,
        [Description(">")]
        GreaterThan,
        [Description(">=")]
        GreaterOrEqual,
        [Description("<")]
        LessThan,
        [Description("<=")]
        LessOrEqual
    }
}
