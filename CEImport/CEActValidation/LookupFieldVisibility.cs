namespace CEActValidation
{
    /// <summary>
    /// Whether a lookup column is shown.
    /// </summary>
    [Serializable]
    public class LookupFieldVisibility
    {
        public string Name { get; set; }

        public bool IsVisible { get; set; }
    }
}
