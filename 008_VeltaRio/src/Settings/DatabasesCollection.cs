using System.Collections.Generic;
using CECommon.Structures;

namespace VeltaRio.Settings
{
    /// <summary>
    /// The datasets of the loaded configuration. Members come with the parts that use them.
    /// </summary>
    public static class DatabasesCollection
    {
        public static List<BaseDataset> Dictionaries { get; set; } = new List<BaseDataset>();
    }
}
