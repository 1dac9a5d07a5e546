namespace CEActDocReview.Settings
{
    /// <summary>
    /// What happens to a batch with documents that are not reviewed.
    /// </summary>
    public enum InvalidDocReviewActions
    {
        Block,
        Warn,
        Allow
    }
}
