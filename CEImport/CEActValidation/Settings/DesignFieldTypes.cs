namespace CEActValidation.Settings
{
    /// <summary>
    /// The control a field is shown with on a validation form.
    /// </summary>
    public enum DesignFieldTypes
    {
        TextBox,
        CheckBox,
        Combobox
    }
}
