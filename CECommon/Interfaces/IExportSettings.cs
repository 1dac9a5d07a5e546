namespace CECommon.Interfaces
{
    /// <summary>
    /// Settings of an export step: its destination and the content type of the documents.
    /// </summary>
    public interface IExportSettings
    {
        IDestination IDestination { get; }

        ICEContentType DocumentContentType { get; set; }

        /// <summary>
        /// The logon profile the export uses.
        /// </summary>
        Guid AuthenticationSettingsId { get; set; }
    }
}
