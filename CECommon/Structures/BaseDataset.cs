using System;

namespace CECommon.Structures
{
    /// <summary>
    /// A data set of the configuration (database, dictionary) that settings refer to by its Id.
    /// Members come with the parts that use them.
    /// </summary>
    [Serializable]
    public abstract class BaseDataset
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }
    }
}
