using System.Collections.Generic;
using CECommon.Interfaces;

namespace CEScripting
{
    /// <summary>
    /// Raises the batch events in the global function scripts: every script class of the
    /// GlobalFunctions folder with a public BatchLoaded or BatchClosed method gets it called with
    /// the batch.
    /// </summary>
    public class ScriptEventHelper
    {
        public void ProcessBatchLoaded(IDocumentProcess batch)
        {
            Raise("BatchLoaded", batch);
        }

        public void ProcessBatchClosed(IDocumentProcess batch)
        {
            Raise("BatchClosed", batch);
        }

        private static void Raise(string eventName, IDocumentProcess batch)
        {
            foreach (string className in Scripting.GetClassesFromFolder(ScriptTypes.GlobalFunctions.ToString()))
            {
                object script = Scripting.CreateInstance(className, ScriptTypes.GlobalFunctions.ToString());
                script.GetType().GetMethod(eventName)?.Invoke(script, new object[] { batch });
            }
        }
    }
}
