namespace CEActZoneSelection.Settings
{
    /// <summary>
    /// What an action button of the zone selection screen does.
    /// </summary>
    public enum ZoneSelectionButtonActions
    {
        Confirm,
        Reject,
        Skip
    }
}
