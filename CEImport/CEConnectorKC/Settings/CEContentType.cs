using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using CECommon.Interfaces;
using CECommon.Structures;

namespace CEConnectorKC.Settings
{
    /// <summary>
    /// A Kofax Capture class (batch, document or folder class, form type) and the links of
    /// its index fields.
    /// </summary>
    [Serializable]
    public class CEContentType : ICEContentType
    {
        public string Name { get; set; }

        public List<FieldLink> FieldLinks { get; set; } = new List<FieldLink>();

        /// <summary>
        /// The class it belongs to: the batch class of a document or folder class, the
        /// document class of a form type.
        /// </summary>
        [XmlIgnore]
        public ICEContentType Parent { get; set; }

        /// <summary>
        /// The index fields the class has in Kofax Capture, which the mappings offer; not saved.
        /// </summary>
        [XmlIgnore]
        public List<string> AvailableFields { get; set; }
    }
}
