using System.ComponentModel;

namespace CEActFileInsertion.Settings
{
    /// <summary>
    /// How a file named by a URL is downloaded: directly, or by a script.
    /// </summary>
    public enum DownloadTypes
    {
        [Description("Direct")]
        NONE,
        [Description("Script")]
        SCRIPT
    }
}
