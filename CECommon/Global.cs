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
        /// While pasted items are resolved (UpdateFromStored): the old Id of each item added again
        /// with a new Id, and that new Id; null otherwise.
        /// </summary>
        public static Dictionary<Guid, Guid> UpdatedStoredIds { get; set; }
    }
}
