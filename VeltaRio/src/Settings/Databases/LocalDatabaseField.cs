using System;
using System.Collections.Generic;
using CECommon.Interfaces;

namespace VeltaRio.Settings.Databases
{
    /// <summary>
    /// How the values of one column of a local database are matched.
    /// </summary>
    [Serializable]
    public class LocalDatabaseField : ILocalDatabaseField
    {
        public string Name { get; set; }

        public string IgnoreChars { get; set; }

        public bool IsFuzzySearch { get; set; }

        public bool IsIgnoreCase { get; set; }

        public bool IsIgnoreSpaces { get; set; }

        public List<KeyValuePair<string, string>> Substitutions { get; set; } = new List<KeyValuePair<string, string>>();
    }
}
