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

        public static ExecutionModes ExecutionMode { get; set; }

        /// <summary>
        /// Id of the loaded configuration (project), which relative paths start from.
        /// </summary>
        public static Guid LoadedConfigId { get; set; }

        public static string LoadedProjectFolder { get; set; }

        /// <summary>
        /// While items are pasted: the ids of the stored items added under a new id (old id to
        /// new id); null otherwise.
        /// </summary>
        public static Dictionary<Guid, Guid> UpdatedStoredIds { get; set; }
    }
}
