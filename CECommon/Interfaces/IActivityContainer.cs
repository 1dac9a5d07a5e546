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

        /// <summary>
        /// How often the activity's conditions use the script, and renaming the script in them.
        /// </summary>
        int HasScriptCnt(string scriptName);

        void ReplaceScript(string oldName, string newName);
    }
}
