namespace SolveRia.ProjectReferences
{
    /// <summary>
    /// The parts of the Windows assembly cache an enumeration covers.
    /// </summary>
    public enum ASM_CACHE_FLAGS : uint
    {
        ASM_CACHE_ZAP = 0x1,
        ASM_CACHE_GAC = 0x2,
        ASM_CACHE_DOWNLOAD = 0x4
    }
}
