using CECommon.Settings;

namespace CEActClassification.Settings
{
    /// <summary>
    /// A condition every document meets.
    /// </summary>
    [Serializable]
    public class ClassificationTypeAll : ActivityProcessType
    {
    }
}
