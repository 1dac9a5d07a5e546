namespace CECommon.Interfaces
{
    /// <summary>
    /// An item that owns a script document of its name.
    /// </summary>
    public interface IScriptObject
    {
    }
}
