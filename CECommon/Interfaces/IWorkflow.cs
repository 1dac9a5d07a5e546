namespace CECommon.Interfaces
{
    /// <summary>
    /// A workflow: its activities and how they are linked.
    /// </summary>
    public interface IWorkflow
    {
        List<IActivityContainer> Activities { get; }

        /// <summary>
        /// True when the flow leads from activity to endPoint.
        /// </summary>
        bool HasEndPointActivity(IActivityContainer activity, IActivityContainer endPoint);
    }
}
