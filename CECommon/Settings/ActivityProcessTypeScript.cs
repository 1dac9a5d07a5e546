using System;

namespace CECommon.Settings
{
    /// <summary>
    /// The value a script class of the configuration gives.
    /// </summary>
    [Serializable]
    public class ActivityProcessTypeScript : ActivityProcessType
    {
        public string ScriptClass { get; set; }
    }
}
