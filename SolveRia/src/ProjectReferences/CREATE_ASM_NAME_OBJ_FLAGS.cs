namespace SolveRia.ProjectReferences
{
    /// <summary>
    /// How FusionImports.CreateAssemblyNameObject reads the name.
    /// </summary>
    public enum CREATE_ASM_NAME_OBJ_FLAGS : uint
    {
        CANOF_PARSE_DISPLAY_NAME = 0x1,
        CANOF_SET_DEFAULT_VALUES = 0x2
    }
}
