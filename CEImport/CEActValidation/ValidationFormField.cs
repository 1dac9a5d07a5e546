namespace CEActValidation
{
    /// <summary>
    /// A field (by its name) on a form, with its label.
    /// </summary>
    [Serializable]
    public abstract class ValidationFormField : ValidationFormBaseItem
    {
        public string LabelText { get; set; }
    }
}
