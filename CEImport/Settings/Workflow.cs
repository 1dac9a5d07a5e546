using System.Collections.Generic;
using CECommon.Interfaces;
using CECommon.Settings;

namespace CEImport.Settings
{
    /// <summary>
    /// A workflow profile: its activities in order. Members come with the parts that use them.
    /// </summary>
    public class Workflow : SettingsProfile
    {
        public List<IActivityContainer> Activities { get; set; } = new List<IActivityContainer>();
    }
}
