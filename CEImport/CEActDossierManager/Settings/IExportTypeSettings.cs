namespace CEActDossierManager.Settings
{
    /// <summary>
    /// Settings of one kind of dossier manager export.
    /// </summary>
    public interface IExportTypeSettings
    {
    }
}
