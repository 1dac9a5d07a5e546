using System;

namespace CEImport.Settings
{
    /// <summary>
    /// A file extension an import replaces with another, e.g. "jfif" with "jpg".
    /// </summary>
    [Serializable]
    public class ExtensionReplacement
    {
        public string Extension { get; set; }

        public string Replacement { get; set; }
    }
}
