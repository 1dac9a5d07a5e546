using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace CECommon.Structures
{
    /// <summary>
    /// A list of values patterns and anchors can look for, held in a text file (ConnectionString).
    /// Members come with the parts that use them.
    /// </summary>
    [Serializable]
    public class Dictionary : BaseDataset
    {
        public enum DictionaryTypes
        {
            [Description("Values")]
            Values,
            [Description("Regular expressions")]
            RegularExpressions
        }

        public bool IsFuzzySearch { get; set; }

        /// <summary>
        /// A value found is replaced by the dictionary's value it matches.
        /// </summary>
        public bool IsReplaceValues { get; set; }

        public DictionaryTypes DictionaryType { get; set; }

        /// <summary>
        /// The values read from the file while the dictionary is in use; not saved.
        /// </summary>
        [XmlIgnore]
        public List<string> DictionaryDataList { get; set; }
    }
}
