using System.Collections.Generic;
using CECommon.Structures;

namespace VeltaRio.Settings
{
    /// <summary>
    /// The data sets of the loaded configuration. Members come with the parts that use them.
    /// </summary>
    public static class DatabasesCollection
    {
        public static List<BaseDataset> LocalDatabases { get; set; } = new List<BaseDataset>();

        public static List<BaseDataset> RelationalDatabases { get; set; } = new List<BaseDataset>();

        public static List<BaseDataset> Dictionaries { get; set; } = new List<BaseDataset>();
    }
}
