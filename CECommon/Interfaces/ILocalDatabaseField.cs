using System.Collections.Generic;

namespace CECommon.Interfaces
{
    /// <summary>
    /// How the values of one column of a local database are matched.
    /// </summary>
    public interface ILocalDatabaseField
    {
        string Name { get; set; }

        string IgnoreChars { get; set; }

        bool IsFuzzySearch { get; set; }

        bool IsIgnoreCase { get; set; }

        bool IsIgnoreSpaces { get; set; }

        /// <summary>
        /// Characters replaced before matching: Key by Value.
        /// </summary>
        List<KeyValuePair<string, string>> Substitutions { get; set; }
    }
}
