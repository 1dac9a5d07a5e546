namespace CEActScripting.Settings
{
    /// <summary>
    /// An activity condition that a script class decides. Members come with the parts that use
    /// them.
    /// </summary>
    [Serializable]
    public class ActivityConditionTypeScript
    {
        public string ScriptClass { get; set; }
    }
}
