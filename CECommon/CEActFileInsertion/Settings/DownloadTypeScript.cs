using System;

namespace CEActFileInsertion.Settings
{
    /// <summary>
    /// Files named by a URL are downloaded by a script class.
    /// </summary>
    [Serializable]
    public class DownloadTypeScript
    {
        public string ScriptClass { get; set; }

        public int HasScriptCnt(string scriptClass)
        {
            return string.Equals(ScriptClass, scriptClass) ? 1 : 0;
        }
    }
}
