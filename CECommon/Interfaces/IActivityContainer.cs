using CECommon.Settings;
using CECommon.Structures;

namespace CECommon.Interfaces
{
    /// <summary>
    /// One activity (step) of a workflow with the settings profile it runs with.
    /// </summary>
    public interface IActivityContainer
    {
        Guid Id { get; }

        string Name { get; set; }

        string Description { get; set; }

        ActivityTypes ActivityType { get; }

        SettingsProfile ActivitySettings { get; }

        /// <summary>
        /// Id of the settings profile the activity runs with.
        /// </summary>
        Guid ActivitySettingsId { get; set; }

        /// <summary>
        /// Where the flow goes on from this activity (the targets are other activities' ids).
        /// </summary>
        List<WorkflowEndPoint> EndPoints { get; }

        /// <summary>
        /// The one end point of an activity that leads to a single next activity; null when it
        /// has none.
        /// </summary>
        WorkflowEndPoint SingleEndPoint { get; }

        /// <summary>
        /// How often the activity's conditions use the script, and renaming the script in them.
        /// </summary>
        int HasScriptCnt(string scriptName);

        void ReplaceScript(string oldName, string newName);
    }
}
