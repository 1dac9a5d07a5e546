namespace CECommon.Interfaces
{
    /// <summary>
    /// An activity that a configuration loads as a plug-in. Members come with the parts that use
    /// them.
    /// </summary>
    public interface IActivityPlugin
    {
    }
}
