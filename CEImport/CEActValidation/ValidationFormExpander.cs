namespace CEActValidation
{
    /// <summary>
    /// A group of form items under a header that can be folded.
    /// </summary>
    [Serializable]
    public class ValidationFormExpander : ValidationFormContainer
    {
        public string Header { get; set; }

        public bool IsExpanded { get; set; } = true;
    }
}
