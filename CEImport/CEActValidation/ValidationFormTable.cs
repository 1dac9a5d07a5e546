namespace CEActValidation
{
    /// <summary>
    /// A table of a form: fields shown as its columns.
    /// </summary>
    [Serializable]
    public class ValidationFormTable : ValidationFormBaseItem
    {
        public List<ValidationFormTableField> Fields { get; set; } = new List<ValidationFormTableField>();
    }
}
