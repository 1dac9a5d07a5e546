using System;
using System.Collections.Generic;
using CECommon.Interfaces;
using CECommon.Structures;

namespace CEActStuf.Settings
{
    /// <summary>
    /// The StUF document type and the links of its fields.
    /// </summary>
    [Serializable]
    public class CEContentType : ICEContentType
    {
        public string Name { get; set; }

        public List<FieldLink> FieldLinks { get; set; } = new List<FieldLink>();
    }
}
