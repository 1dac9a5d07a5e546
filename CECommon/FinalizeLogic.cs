namespace CECommon
{
    /// <summary>
    /// What a completion does with the handled item: leave it to the user, move it to a subfolder
    /// of (or keep it in) the watched folder, or move the mail to a mail folder. Members come with
    /// the parts that use them.
    /// </summary>
    public enum FinalizeLogic
    {
        User,
        WatchdirSubfolder,
        WatchdirSameFolder,
        MailFolder
    }
}
