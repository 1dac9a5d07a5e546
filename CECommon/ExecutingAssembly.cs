namespace CECommon
{
    /// <summary>
    /// The program the libraries run in.
    /// </summary>
    public enum ExecutingAssembly
    {
        ImportApplication,
        CEImportGuiAdvanced,
        ACTEXTRACTION_CONTROL
    }
}
