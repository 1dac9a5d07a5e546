namespace CECommon
{
    /// <summary>
    /// Values the running program sets once for every library. Members come with the parts that
    /// use them.
    /// </summary>
    public static class Global
    {
        public static ExecutingAssembly ExecutingAssembly { get; set; }

        /// <summary>
        /// Id of the database row of the service this process runs as; 0 until it is looked up.
        /// </summary>
        public static int ActiveServiceId { get; set; }

        /// <summary>
        /// Id of the loaded configuration (its project), from which relative paths start.
        /// </summary>
        public static Guid LoadedConfigId { get; set; }

        /// <summary>
        /// Folder of the project whose configuration is loaded.
        /// </summary>
        public static string LoadedProjectFolder { get; set; }

        /// <summary>
        /// The application (plug-in) the loaded configuration is made for.
        /// </summary>
        public static Applications LoadedPlugin { get; set; }

        /// <summary>
        /// Old id to new id of the items given new ids while one paste runs; null otherwise.
        /// </summary>
        public static Dictionary<Guid, Guid> UpdatedStoredIds { get; set; }

        public static ExecutionModes ExecutionMode { get; set; }

        /// <summary>
        /// The build whose names, images and colours the programs show.
        /// </summary>
        public static OEMBuildTypes OEMBuildType { get; set; }

        /// <summary>
        /// Licence key and engine folder of the OCR engine the services use, and those of the
        /// designer when it has its own.
        /// </summary>
        public static string AbbyyLicenseKey { get; set; }

        public static string AbbyyLicenseKeyDesigner { get; set; }

        public static string AbbyyFolder { get; set; }

        public static string AbbyyFolderDesigner { get; set; }
    }
}
