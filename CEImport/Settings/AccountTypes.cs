namespace CEImport.Settings
{
    /// <summary>
    /// Kind of an import account. Callers spell the kinds two ways (the account screen
    /// Exchange/Filesystem/Pst, the connection test Mail/File/MailPST): the second spelling is the
    /// same value.
    /// </summary>
    public enum AccountTypes
    {
        Exchange,
        Filesystem,
        Pst,
        StufImport,
        Generic,
        Mail = Exchange,
        File = Filesystem,
        MailPST = Pst
    }
}
