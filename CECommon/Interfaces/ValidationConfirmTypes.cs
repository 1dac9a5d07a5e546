namespace CECommon.Interfaces
{
    /// <summary>
    /// What a user confirms on a validation screen.
    /// </summary>
    public enum ValidationConfirmTypes
    {
        Document,
        Batch
    }
}
