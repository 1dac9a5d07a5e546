using System;

namespace CECommon.Settings
{
    /// <summary>
    /// How an activity step gets what it works with (its process type): fixed settings, a
    /// field or a script; the kinds derive from it.
    /// </summary>
    [Serializable]
    public class ActivityProcessType
    {
        /// <summary>
        /// 1 when the process type runs this script class, else 0.
        /// </summary>
        public virtual int HasScriptCnt(string scriptClass)
        {
            return 0;
        }
    }
}
