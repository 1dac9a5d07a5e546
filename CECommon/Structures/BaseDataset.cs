using System;
using System.Xml.Serialization;

namespace CECommon.Structures
{
    /// <summary>
    /// A data set of the configuration (a dictionary, a database) that settings refer to by its Id.
    /// Members come with the parts that use them.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(Dictionary))]
    public abstract class BaseDataset
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }
    }
}
