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
        /// Whether the libraries run in the designer or in a desktop program.
        /// </summary>
        public static ExecutionModes ExecutionMode { get; set; }

        /// <summary>
        /// The build whose names, images and colours the programs show.
        /// </summary>
        public static OEMBuildTypes OEMBuildType { get; set; }

        /// <summary>
        /// While items are pasted: the ids of stored items mapped to the ids they were given.
        /// </summary>
        public static Dictionary<Guid, Guid> UpdatedStoredIds { get; set; }
    }
}
