using System;
using System.Collections.Generic;

namespace CECommon.Interfaces
{
    /// <summary>
    /// A zone of a zone locator that joins the values of other zones.
    /// </summary>
    public interface IZoneLocatorGroupField : IZoneLocatorItem
    {
        string ConcatSeparator { get; set; }

        List<Guid> FieldIds { get; set; }
    }
}
