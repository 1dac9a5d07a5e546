namespace CEActValidation
{
    /// <summary>
    /// A field shown in a combo box.
    /// </summary>
    [Serializable]
    public class ValidationFormCombobox : ValidationFormField
    {
        public DesignFieldHorizontalContentAlignment HorizontalContentAlignment { get; set; }

        public ComboboxContentTypes ContentType { get; set; }
    }
}
