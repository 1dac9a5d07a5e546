namespace CEActScripting.Settings
{
    /// <summary>
    /// A value a script activity hands its script; an encrypted one is edited as a password.
    /// </summary>
    [Serializable]
    public class ActivityScriptProperty
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public bool Encrypt { get; set; }
    }
}
