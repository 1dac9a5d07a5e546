using System;

namespace CECommon.Settings
{
    /// <summary>
    /// How an activity finds the value it works on: the kinds derive from it.
    /// </summary>
    [Serializable]
    public class ActivityProcessType
    {
    }
}
