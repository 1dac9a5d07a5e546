using System;

namespace CECommon.Interfaces
{
    /// <summary>
    /// A value a locator returns beside others, that extraction fields can take.
    /// </summary>
    public interface ILocatorField
    {
        Guid Id { get; }

        string Name { get; }
    }
}
