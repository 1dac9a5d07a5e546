using System;

namespace SolveRia
{
    /// <summary>
    /// Raised when an account's properties are to be edited.
    /// </summary>
    public delegate void AccountPropertiesClickedHandler(AccountPropertiesViewModel sender, EventArgs e);
}
