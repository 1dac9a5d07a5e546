using System;

namespace CECommon.Interfaces
{
    /// <summary>
    /// An item that other settings refer to by its Id.
    /// </summary>
    public interface IGuidIdentified
    {
        Guid Id { get; set; }
    }
}
