namespace CEClassifierBuilder
{
    /// <summary>
    /// A model version of a classifier workspace (a folder under models), and whether it is the
    /// active one.
    /// </summary>
    public record BuilderModelVersion(string Name, bool Active);
}
