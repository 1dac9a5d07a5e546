namespace CECommon
{
    /// <summary>
    /// Names of the programs as installed; a service's name is the program name and its index,
    /// e.g. "CEImportService_2".
    /// </summary>
    public static class OEMBuilds
    {
        public const string ApplicationNameImportService = "CEImportService";
    }
}
