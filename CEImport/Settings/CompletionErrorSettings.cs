using System;

namespace CEImport.Settings
{
    /// <summary>
    /// Profile of the completion of an item that failed.
    /// </summary>
    [Serializable]
    public class CompletionErrorSettings : CompletionSettings
    {
    }
}
