/*
 * Declares the COM interface of the assembly cache as a managed interface.
 */
using System;
using System.Runtime.InteropServices;

namespace SolveRia.ProjectReferences
{
    /// <summary>
    /// The Windows assembly cache; QueryAssemblyInfo gives an assembly's file.
    /// </summary>
    [ComImport, Guid("E707DCDE-D1CD-11D2-BAB9-00C04F8ECEAE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAssemblyCache
    {
        /// <summary>
        /// With InterfaceIsIUnknown, calls go by slot, so these methods must keep the native order;
        /// PreserveSig returns the HRESULT instead of throwing.
        /// </summary>
        [PreserveSig] int UninstallAssembly(uint dwFlags, [MarshalAs(UnmanagedType.LPWStr)] string pszAssemblyName, IntPtr pRefData, out uint pulDisposition);
        [PreserveSig] int QueryAssemblyInfo(uint dwFlags, [MarshalAs(UnmanagedType.LPWStr)] string pszAssemblyName, ref ASSEMBLY_INFO pAsmInfo);
    }
}
