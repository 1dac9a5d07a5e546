using System;
using System.Xml.Serialization;

namespace CECommon.Structures
{
    /// <summary>
    /// A named set of values settings can refer to (a dictionary, a database). Members come with
    /// the parts that use them.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(Dictionary))]
    public class BaseDataset
    {
        public string Name { get; set; }
    }
}
