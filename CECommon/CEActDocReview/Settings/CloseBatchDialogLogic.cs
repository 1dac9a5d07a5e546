namespace CEActDocReview.Settings
{
    /// <summary>
    /// When the document review asks before it closes a batch.
    /// </summary>
    public enum CloseBatchDialogLogic
    {
        Ask,
        Never,
        Always
    }
}
