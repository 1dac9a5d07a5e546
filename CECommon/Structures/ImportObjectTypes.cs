namespace CECommon.Structures
{
    /// <summary>
    /// Kind of an imported object: a file, a mail of a mailbox or a single mail (message file).
    /// </summary>
    public enum ImportObjectTypes
    {
        File,
        Mail,
        SingleMail
    }
}
