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
    }
}
