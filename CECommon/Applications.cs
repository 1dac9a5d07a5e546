namespace CECommon
{
    /// <summary>
    /// The application (plug-in) the loaded configuration is made for. Members come with the parts
    /// that use them.
    /// </summary>
    public enum Applications
    {
        Default,
        ImportConnector
    }
}
