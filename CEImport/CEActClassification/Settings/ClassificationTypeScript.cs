using CECommon.Settings;

namespace CEActClassification.Settings
{
    /// <summary>
    /// A condition a script class of the configuration decides.
    /// </summary>
    [Serializable]
    public class ClassificationTypeScript : ActivityProcessTypeScript
    {
    }
}
