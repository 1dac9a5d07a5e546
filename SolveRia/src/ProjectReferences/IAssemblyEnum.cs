using System.Runtime.InteropServices;

namespace SolveRia.ProjectReferences
{
    /// <summary>
    /// Enumerates the assemblies of the Windows assembly cache (fusion.dll).
    /// </summary>
    [ComImport, Guid("21B8916C-F28E-11D2-A473-00C04F8EF448"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAssemblyEnum
    {
        [PreserveSig] int GetNextAssembly(nint pvReserved, out IAssemblyName ppName, uint dwFlags);
        [PreserveSig] int Reset();
        [PreserveSig] int Clone(out IAssemblyEnum ppEnum);
    }
}
