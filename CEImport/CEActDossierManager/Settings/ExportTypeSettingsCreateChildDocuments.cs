using System;

namespace CEActDossierManager.Settings
{
    /// <summary>
    /// A dossier manager export that adds the documents to a dossier as child documents.
    /// </summary>
    [Serializable]
    public class ExportTypeSettingsCreateChildDocuments : IExportTypeSettings
    {

    }
}
