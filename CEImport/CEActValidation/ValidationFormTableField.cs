namespace CEActValidation
{
    /// <summary>
    /// A field shown as a column of a form table.
    /// </summary>
    [Serializable]
    public class ValidationFormTableField
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public bool Visible { get; set; } = true;

        public bool ReadOnly { get; set; }
    }
}
