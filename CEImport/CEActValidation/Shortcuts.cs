namespace CEActValidation
{
    /// <summary>
    /// The key that presses a form button.
    /// </summary>
    public enum Shortcuts
    {
        None,
        F1,
        F2,
        F3,
        F4,
        F5,
        F6,
        F7,
        F8,
        F9,
        F10,
        F11,
        F12
    }
}
