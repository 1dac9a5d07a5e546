using System;
using System.Collections.Generic;
using CECommon.Interfaces;
using CECommon.Structures;

namespace CEActExport.Settings
{
    /// <summary>
    /// The fields an index file holds, as links to the values they are filled with.
    /// </summary>
    [Serializable]
    public class CEContentType : ICEContentType
    {
        public string Name { get; set; }

        public List<FieldLink> FieldLinks { get; set; } = new List<FieldLink>();
    }
}
