namespace CECommon.Structures
{
    /// <summary>
    /// An outgoing link of an activity: the activity it leads to and its label (e.g. "Y"/"N" of a
    /// rule condition).
    /// </summary>
    [Serializable]
    public class WorkflowEndPoint
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        /// <summary>
        /// Id of the activity the link leads to; empty while it leads nowhere.
        /// </summary>
        public Guid TargetId { get; set; }

        public string Description { get; set; }
    }
}
