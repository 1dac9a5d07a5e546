using CECommon.Settings;

namespace CECommon.Interfaces
{
    /// <summary>
    /// One activity (step) of a workflow with the settings profile it runs with.
    /// </summary>
    public interface IActivityContainer
    {
        string Name { get; }

        ActivityTypes ActivityType { get; }

        SettingsProfile ActivitySettings { get; }
    }
}
