namespace CEActValidation
{
    /// <summary>
    /// A text on a form.
    /// </summary>
    [Serializable]
    public class ValidationFormLabel : ValidationFormBaseItem
    {
        public string Text { get; set; }

        public DesignFieldHorizontalAlignment HorizontalAlignment { get; set; }
    }
}
