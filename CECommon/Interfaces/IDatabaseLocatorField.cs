using System.Collections.Generic;

namespace CECommon.Interfaces
{
    public interface IDatabaseLocatorField : ILocatorField
    {
        new string Name { get; set; }
    }
}
