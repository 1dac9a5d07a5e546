namespace CEActValidation
{
    /// <summary>
    /// A button of a form, with its icon (a name in the icons folder) and shortcut.
    /// </summary>
    [Serializable]
    public class ValidationFormButton : ValidationFormBaseItem
    {
        public string Text { get; set; }

        public string Icon { get; set; }

        public DesignFieldHorizontalAlignment HorizontalAlignment { get; set; }

        public Shortcuts Shortcut { get; set; }
    }
}
