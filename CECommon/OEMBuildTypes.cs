namespace CECommon
{
    /// <summary>
    /// The builds of the product: its own (None) and the one sold under another name.
    /// </summary>
    public enum OEMBuildTypes
    {
        None,
        Dralevik
    }
}
