using System;
using System.Runtime.InteropServices;

namespace SolveRia.ProjectReferences
{
    /// <summary>
    /// One install reference of an assembly in the Windows assembly cache.
    /// </summary>
    [ComImport, Guid("582DAC66-E678-449F-ABA6-6FAAEC8A9394"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInstallReferenceItem
    {
        [PreserveSig] int GetReference(out IntPtr ppRefData, uint dwFlags, IntPtr pvReserved);
    }
}
