namespace CEClassifierBuilder
{
    /// <summary>
    /// How many documents an import added to a classifier workspace, and how many it already held.
    /// </summary>
    public record BuilderImportResult(int Imported, int Duplicates);
}
