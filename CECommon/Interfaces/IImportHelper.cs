namespace CECommon.Interfaces
{
    /// <summary>
    /// Connects to a destination system to browse it; the token cancels a running browse.
    /// </summary>
    public interface IImportHelper
    {
        CancellationToken CancellationToken { get; set; }
    }
}
