using System;
using System.Runtime.InteropServices;

namespace SolveRia.ProjectReferences
{
    /// <summary>
    /// Enumerates the install references of an assembly in the Windows assembly cache.
    /// </summary>
    [ComImport, Guid("56B1A988-7C0C-4AA2-8639-C3EB5A90226F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IInstallReferenceEnum
    {
        [PreserveSig] int GetNextInstallReferenceItem(out IInstallReferenceItem ppRefItem, uint dwFlags, IntPtr pvReserved);
    }
}
