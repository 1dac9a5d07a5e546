using System;
using System.Runtime.InteropServices;

namespace SolveRia.ProjectReferences
{
    /// <summary>
    /// What IAssemblyCache.QueryAssemblyInfo tells of an assembly: its path in the buffer given.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ASSEMBLY_INFO
    {
        public uint cbAssemblyInfo;
        public uint dwAssemblyFlags;
        public ulong uliAssemblySizeInKB;
        public IntPtr pszCurrentAssemblyPathBuf;
        public uint cchBuf;
    }
}
