namespace CEActRecognition.Settings
{
    /// <summary>
    /// Quality of the page images written for validation.
    /// </summary>
    public enum ValidationExportQualities
    {
        Low,
        Medium,
        High
    }
}
