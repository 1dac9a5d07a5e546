using System;

namespace CECommon.Structures
{
    /// <summary>
    /// A connector that exports documents to another product (e.g. Kofax Capture); disposing it
    /// ends its session there.
    /// </summary>
    public abstract class CEExportConnector : IDisposable
    {
        public abstract void Dispose();
    }
}
