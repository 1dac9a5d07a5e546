namespace CEActDossierManager.Settings
{
    /// <summary>
    /// How the export logs on to the dossier manager.
    /// </summary>
    public enum AuthenticationTypes
    {
        Basic,
        OAuth2
    }
}
