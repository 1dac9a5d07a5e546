using CECommon.Settings;

namespace CEActClassification.Settings
{
    /// <summary>
    /// A condition that holds when the locator finds a value in the document.
    /// </summary>
    [Serializable]
    public class ClassificationTypeLocator : ActivityProcessTypeLocator
    {
    }
}
