namespace CECommon.Interfaces
{
    /// <summary>
    /// Quality of the images exported for validation.
    /// </summary>
    public enum ValidationExportQuality
    {
        Normal,
        High,
        Low
    }
}
