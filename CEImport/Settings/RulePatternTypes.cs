namespace CEImport.Settings
{
    /// <summary>
    /// Every type a rule pattern can have, for file rules and for mail rules; a pattern stores
    /// its type by name (BasePattern.PatternTypeString).
    /// </summary>
    public enum RulePatternTypes
    {
        All,
        BatchImportField,
        FileExtension,
        FileName,
        FolderName,
        Locator,
        ParentFolderLvl1,
        ParentFolderLvl2,
        ParentFolderLvl3,
        PdfProtected,
        PdfSigned,
        PdfText,
        Script,
        DatePeriod,
        Body,
        From,
        To,
        Subject,
        AttCountInclude,
        AttCountExclude,
        MailFolder,
        BodyHtml
    }
}
