using System;

namespace CEImport.Settings
{
    /// <summary>
    /// Profile of the completion of a processed item.
    /// </summary>
    [Serializable]
    public class CompletionProcessedSettings : CompletionSettings
    {
    }
}
