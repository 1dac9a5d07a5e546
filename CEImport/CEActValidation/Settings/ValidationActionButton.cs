namespace CEActValidation.Settings
{
    /// <summary>
    /// A custom action button of the validation module: its text and icon, and the action
    /// (script method) it runs.
    /// </summary>
    [Serializable]
    public class ValidationActionButton
    {
        public string Name { get; set; }

        public string Text { get; set; }

        public string Icon { get; set; }

        public string Action { get; set; }
    }
}
