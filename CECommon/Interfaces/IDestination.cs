namespace CECommon.Interfaces
{
    /// <summary>
    /// Where an export writes to: the site and its top folder.
    /// </summary>
    public interface IDestination
    {
        string SiteUrl { get; set; }

        ICEFolder Folder { get; set; }
    }
}
