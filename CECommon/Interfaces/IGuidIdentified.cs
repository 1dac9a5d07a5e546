namespace CECommon.Interfaces
{
    /// <summary>
    /// An item known by its id.
    /// </summary>
    public interface IGuidIdentified
    {
        Guid Id { get; }
    }
}
