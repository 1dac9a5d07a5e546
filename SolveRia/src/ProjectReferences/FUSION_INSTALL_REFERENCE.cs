using System;
using System.Runtime.InteropServices;

namespace SolveRia.ProjectReferences
{
    /// <summary>
    /// An install reference of an assembly in the Windows assembly cache: who installed it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public class FUSION_INSTALL_REFERENCE
    {
        public uint cbSize;
        public uint flags;
        public Guid guidScheme;
        public string identifier;
        public string nonCannonicalData;

        public FUSION_INSTALL_REFERENCE(Guid guidScheme, string identifier, string nonCannonicalData)
        {
            cbSize = (uint)Marshal.SizeOf(typeof(FUSION_INSTALL_REFERENCE));
            this.guidScheme = guidScheme;
            this.identifier = identifier;
            this.nonCannonicalData = nonCannonicalData;
        }
    }
}
