namespace CECommon.Structures
{
    /// <summary>
    /// One container found when browsing a destination, addressed by server and relative path.
    /// </summary>
    public class TreeNode
    {
        public enum ContainerTypes
        {
            Folder,
            MailFolder
        }

        public ContainerTypes ContainerType { get; set; }

        public Uri ServerUri { get; set; }

        public string ServerRelativeUrl { get; set; }
    }
}
