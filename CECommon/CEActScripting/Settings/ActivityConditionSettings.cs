namespace CEActScripting.Settings
{
    /// <summary>
    /// The further condition under which an activity handles a document. Members come with the
    /// parts that use them.
    /// </summary>
    [Serializable]
    public class ActivityConditionSettings
    {
        /// <summary>
        /// The condition itself, e.g. an ActivityConditionTypeScript.
        /// </summary>
        public object ActivityConditionTypeObject { get; set; }

        public ActivityConditionTypes ActivityConditionType { get; set; }

        /// <summary>
        /// Switches to the condition type, with a new condition of that type.
        /// </summary>
        public void SetActivityConditionType(ActivityConditionTypes activityConditionType)
        {
            ActivityConditionType = activityConditionType;
            ActivityConditionTypeObject = activityConditionType == ActivityConditionTypes.ScriptType ? new ActivityConditionTypeScript() : null;
        }
    }
}
