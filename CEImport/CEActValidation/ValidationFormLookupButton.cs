namespace CEActValidation
{
    /// <summary>
    /// A button that looks records up.
    /// </summary>
    [Serializable]
    public class ValidationFormLookupButton : ValidationFormLookupBase
    {
        public string Text { get; set; }
    }
}
