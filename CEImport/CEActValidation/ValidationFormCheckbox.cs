namespace CEActValidation
{
    /// <summary>
    /// A field shown as a check box.
    /// </summary>
    [Serializable]
    public class ValidationFormCheckbox : ValidationFormField
    {
        public string Text { get; set; }

        public DesignFieldHorizontalAlignment HorizontalAlignment { get; set; }
    }
}
