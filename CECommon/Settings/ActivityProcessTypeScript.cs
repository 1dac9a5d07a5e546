using System;

namespace CECommon.Settings
{
    /// <summary>
    /// A process type that a script class decides.
    /// </summary>
    [Serializable]
    public class ActivityProcessTypeScript : ActivityProcessType
    {
        public string ScriptClass { get; set; }

        public override int HasScriptCnt(string scriptClass)
        {
            return string.Equals(ScriptClass, scriptClass) ? 1 : 0;
        }
    }
}
