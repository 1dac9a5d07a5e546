using System;

namespace CEImport.Settings
{
    /// <summary>
    /// One activity (step) of a workflow. Members come with the parts that use them.
    /// </summary>
    [Serializable]
    public class ActivityContainer : ActivityContainerBase
    {
    }
}
