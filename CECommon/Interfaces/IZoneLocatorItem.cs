using System;
using System.Collections.Generic;
using CECommon.Structures;

namespace CECommon.Interfaces
{
    /// <summary>
    /// A zone of a zone locator.
    /// </summary>
    public interface IZoneLocatorItem : ILocatorField
    {
        new string Name { get; set; }

        ZoneLocatorFieldTypes Type { get; }

        Region Region { get; set; }

        List<List<IAlternative>> Results { get; }
    }
}
