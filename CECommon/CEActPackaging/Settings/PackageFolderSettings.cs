using System;

namespace CEActPackaging.Settings
{
    /// <summary>
    /// Where one kind of file is packaged: a folder and a file name.
    /// </summary>
    [Serializable]
    public class PackageFolderSettings
    {
        public bool Save { get; set; }

        public string FolderPath { get; set; }

        public string FileName { get; set; }
    }
}
