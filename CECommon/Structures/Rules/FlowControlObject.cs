namespace CECommon.Structures.Rules
{
    /// <summary>
    /// A node of a rules flow while its layout is determined: the node's id and the ids of the
    /// nodes it leads to and comes from.
    /// </summary>
    public class FlowControlObject
    {
        public FlowControlObject(Guid currentGuid)
        {
            CurrentGuid = currentGuid;
        }

        public Guid CurrentGuid { get; set; }

        public List<Guid> Children { get; set; } = new List<Guid>();

        public List<Guid> Parents { get; set; } = new List<Guid>();
    }
}
