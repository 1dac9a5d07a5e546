namespace CEActValidation
{
    /// <summary>
    /// A form item holding others, laid out in columns of the given widths ("20;30;50").
    /// </summary>
    [Serializable]
    public abstract class ValidationFormContainer : ValidationFormBaseItem
    {
        public List<ValidationFormBaseItem> Items { get; set; } = new List<ValidationFormBaseItem>();

        public string ColWidths { get; set; }
    }
}
