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
        /// Old id -> new id of the items a paste stored anew; set only while a paste runs.
        /// </summary>
        public static Dictionary<Guid, Guid> UpdatedStoredIds { get; set; }

        /// <summary>
        /// Id of the project whose folder the loaded configuration's relative paths start from.
        /// </summary>
        public static Guid LoadedConfigId { get; set; }

        public static ExecutionModes ExecutionMode { get; set; }

        public static Applications LoadedPlugin { get; set; }
    }
}
