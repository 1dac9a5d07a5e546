namespace CEActValidation
{
    /// <summary>
    /// The lookup column that fills a field.
    /// </summary>
    [Serializable]
    public class LookupFieldMapping
    {
        public string FieldName { get; set; }

        public string LookupField { get; set; }
    }
}
