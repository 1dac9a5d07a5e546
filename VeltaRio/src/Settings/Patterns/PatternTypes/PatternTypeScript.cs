using System;

namespace VeltaRio.Settings.Patterns.PatternTypes
{
    /// <summary>
    /// A script class that decides the match.
    /// </summary>
    [Serializable]
    public class PatternTypeScript : PatternTypeSimple
    {
        public string ScriptClass { get; set; }
    }
}
