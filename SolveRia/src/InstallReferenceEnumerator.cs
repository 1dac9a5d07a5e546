/*
 * Walks the install references recorded for one assembly through the Fusion COM interfaces. Either
 * constructor builds the native enumerator from a display name or from an existing name object,
 * throwing on any failed HRESULT. Callers then call GetNextReference repeatedly until it returns
 * null, each call copying one native reference into a managed object.
 */
using SolveRia.ProjectReferences;
using System;
using System.Runtime.InteropServices;

namespace SolveRia;

public class InstallReferenceEnumerator
{
    private IInstallReferenceEnum refEnum;

    public InstallReferenceEnumerator(string assemblyName)
    {
        IAssemblyName assembly = null;
        int hr = FusionImports.CreateAssemblyNameObject(out assembly, assemblyName, CREATE_ASM_NAME_OBJ_FLAGS.CANOF_PARSE_DISPLAY_NAME, IntPtr.Zero);
        // The enumerator is only requested if parsing the display name succeeded; a failure from
        // either call reaches the single check below and is thrown.
        if (hr >= 0)
        {
            hr = FusionImports.CreateInstallReferenceEnum(out refEnum, assembly, 0, IntPtr.Zero);
        }
        if (hr < 0)
        {
            Marshal.ThrowExceptionForHR(hr);
        }
    }
    public InstallReferenceEnumerator(IAssemblyName assemblyName)
    {
        int hr = FusionImports.CreateInstallReferenceEnum(out refEnum, assemblyName, 0, IntPtr.Zero);
        if (hr < 0)
        {
            Marshal.ThrowExceptionForHR(hr);
        }
    }
    public FUSION_INSTALL_REFERENCE GetNextReference()
    {
        // This HRESULT marks the end of the enumeration, so it ends the loop with null instead of
        // throwing like other failures.
        const int ERROR_NO_MORE_ITEMS = unchecked((int)0x80070103);
        IInstallReferenceItem item = null;
        int hr = refEnum.GetNextInstallReferenceItem(out item, 0, IntPtr.Zero);
        if (hr == ERROR_NO_MORE_ITEMS)
        {
            return null;
        }
        if (hr < 0)
        {
            Marshal.ThrowExceptionForHR(hr);
        }
        IntPtr pRef;
        FUSION_INSTALL_REFERENCE r = new FUSION_INSTALL_REFERENCE(Guid.Empty, string.Empty, string.Empty);
        hr = item.GetReference(out pRef, 0, IntPtr.Zero);
        if (hr < 0)
        {
            Marshal.ThrowExceptionForHR(hr);
        }
        // Copies the unmanaged reference that GetReference points to into the preallocated object
        // r.
        Marshal.PtrToStructure(pRef, r);

        return r;
    }
}
