namespace CECommon.Interfaces
{
    /// <summary>
    /// Settings profile of an activity that a plugin adds; such profiles are edited in place and
    /// not copied.
    /// </summary>
    public interface IActivityPluginSettings
    {
    }
}
