namespace CEActScripting.Settings
{
    /// <summary>
    /// An activity condition that a script class decides. Members come with the parts that use
    /// them.
    /// </summary>
    [Serializable]
    public class ActivityConditionTypeScript : CECommon.Settings.ActivityProcessTypeScript
    {
    }
}
