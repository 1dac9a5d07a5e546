namespace CECommon.Structures
{
    /// <summary>
    /// A document passing through a workflow. Members come with the parts that use them.
    /// </summary>
    public class WorkflowDocument
    {
    }
}
