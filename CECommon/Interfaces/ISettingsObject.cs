namespace CECommon.Interfaces
{
    /// <summary>
    /// A settings object that a view model edits.
    /// </summary>
    public interface ISettingsObject
    {
    }
}
