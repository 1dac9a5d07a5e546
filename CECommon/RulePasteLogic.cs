namespace CECommon
{
    /// <summary>
    /// How pasted items and the items they refer to are resolved against the items already there:
    /// overwrite the existing ones, add duplicates with new ids, or keep the existing ones. Callers
    /// spell each way in more than one manner: the other spellings are the same value.
    /// </summary>
    public enum RulePasteLogic
    {
        Overwrite,
        Duplicate,
        Keep,
        overwrite = Overwrite,
        duplicate = Duplicate,
        keep = Keep,
        AssignSibling = Overwrite,
        CreateNewAndOverwriteLinkById = Overwrite,
        CreateNew = Duplicate,
        Create = Keep,
        KeepIds = Keep,
        KeepPointerToOriginal = Keep,
        Paste = Keep
    }
}
