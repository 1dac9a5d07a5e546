namespace CEActValidation
{
    /// <summary>
    /// A tab of a validation form.
    /// </summary>
    [Serializable]
    public class ValidationFormTabItem : ValidationFormContainer
    {
        public string Header { get; set; }
    }
}
