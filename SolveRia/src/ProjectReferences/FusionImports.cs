/*
 * Declares the fusion.dll entry points used to name, list and query assemblies of the Windows
 * assembly cache.
 */
using System;
using System.Runtime.InteropServices;

namespace SolveRia.ProjectReferences
{
    /// <summary>
    /// The functions of fusion.dll (Windows assembly cache) that the designer calls.
    /// </summary>
    public static class FusionImports
    {
        /// <summary>
        /// Each function returns an HRESULT rather than throwing; AssemblyDescription passes it to
        /// Marshal.ThrowExceptionForHR.
        /// </summary>
        [DllImport("fusion.dll")]
        public static extern int CreateAssemblyNameObject(out IAssemblyName ppAssemblyNameObj, [MarshalAs(UnmanagedType.LPWStr)] string szAssemblyName, CREATE_ASM_NAME_OBJ_FLAGS flags, IntPtr pvReserved);

        [DllImport("fusion.dll")]
        public static extern int CreateAssemblyEnum(out IAssemblyEnum ppEnum, IntPtr pUnkReserved, IAssemblyName pName, ASM_CACHE_FLAGS flags, IntPtr pvReserved);

        [DllImport("fusion.dll")]
        public static extern int CreateInstallReferenceEnum(out IInstallReferenceEnum ppRefEnum, IAssemblyName pName, uint dwFlags, IntPtr pvReserved);

        /// <summary>
        /// Gives the cache object whose QueryAssemblyInfo AssemblyDescription calls to get a file
        /// path.
        /// </summary>
        [DllImport("fusion.dll")]
        public static extern int CreateAssemblyCache(out IAssemblyCache ppAsmCache, uint dwReserved);
    }
}
