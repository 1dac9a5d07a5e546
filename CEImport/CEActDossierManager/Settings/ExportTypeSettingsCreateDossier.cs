/*
 * Holds the settings of the create-dossier export as plain values: the applicant, dossier name,
 * deadline, tenant, workflow ids and creating user, plus the IsAllowCreateDossier flag. Nothing in
 * this class reads or checks them.
 */
using System;

namespace CEActDossierManager.Settings
{
    /// <summary>
    /// A dossier manager export that creates a dossier for the documents.
    /// </summary>
    [Serializable]
    public class ExportTypeSettingsCreateDossier : IExportTypeSettings
    {
        public string ApplicantName { get; set; }

        public string DossierName { get; set; }

        public string Deadline { get; set; }

        public string VirtualTenantId { get; set; }

        public string WorkflowIdMain { get; set; }

        public string WorkflowIdExport { get; set; }

        public string CreationUsername { get; set; }

        public string CreationUserIdpTenantId { get; set; }

        public bool IsAllowCreateDossier { get; set; }
    }
}
