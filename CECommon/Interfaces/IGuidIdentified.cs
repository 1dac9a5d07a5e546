namespace CECommon.Interfaces
{
    /// <summary>
    /// An object known by its Id.
    /// </summary>
    public interface IGuidIdentified
    {
        Guid Id { get; }
    }
}
