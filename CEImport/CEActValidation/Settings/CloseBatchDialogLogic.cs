namespace CEActValidation.Settings
{
    /// <summary>
    /// When the validation module asks before it closes a batch.
    /// </summary>
    public enum CloseBatchDialogLogic
    {
        Ask,
        Never,
        Always
    }
}
