namespace CECommon.Interfaces
{
    /// <summary>
    /// A folder level of an export destination; Folder is the next level down.
    /// </summary>
    public interface ICEFolder
    {
        ICEContentType ContentType { get; }

        ICEFolder Folder { get; }

        void RemoveChildFolder();
    }
}
