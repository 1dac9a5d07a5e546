/*
 * Declares the COM name interface of the Windows assembly cache so managed code can read a name's
 * display form, its parts and its version.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SolveRia.ProjectReferences
{
    /// <summary>
    /// An assembly's name in the Windows assembly cache (fusion.dll).
    /// </summary>
    [ComImport, Guid("CD193BC0-B4BC-11d2-9833-00C04FC31D2E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAssemblyName
    {
        /// <summary>
        /// Calls go by slot, so the order of these methods must match the native slots and none may
        /// be moved; PreserveSig returns each HRESULT instead of throwing.
        /// </summary>
        [PreserveSig] int SetProperty(uint propertyId, IntPtr pvProperty, uint cbProperty);
        [PreserveSig] int GetProperty(uint propertyId, IntPtr pvProperty, ref uint pcbProperty);
        [PreserveSig] int Finalize();
        /// <summary>
        /// pccDisplayName gives the buffer size in characters and comes back updated.
        /// </summary>
        [PreserveSig] int GetDisplayName([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder szDisplayName, ref uint pccDisplayName, uint dwDisplayFlags);
        [PreserveSig] int BindToObject(ref Guid refIID, [MarshalAs(UnmanagedType.IUnknown)] object pUnkSink, [MarshalAs(UnmanagedType.IUnknown)] object pUnkContext, [MarshalAs(UnmanagedType.LPWStr)] string szCodeBase, long llFlags, IntPtr pvReserved, uint cbReserved, out IntPtr ppv);
        [PreserveSig] int GetName(ref uint lpcwBuffer, [Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pwzName);
        [PreserveSig] int GetVersion(out uint pdwVersionHi, out uint pdwVersionLow);
        [PreserveSig] int IsEqual(IAssemblyName pName, uint dwCmpFlags);
        [PreserveSig] int Clone(out IAssemblyName pName);
    }
}
