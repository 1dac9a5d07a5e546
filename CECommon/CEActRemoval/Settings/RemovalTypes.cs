namespace CEActRemoval.Settings
{
    /// <summary>
    /// What is removed: pages, or whole documents.
    /// </summary>
    public enum RemovalTypes
    {
        Pages,
        Documents
    }
}
