namespace CECommon.Interfaces
{
    /// <summary>
    /// A field a locator fills. Members come with the parts that use them.
    /// </summary>
    public interface ILocatorField
    {
    }
}
