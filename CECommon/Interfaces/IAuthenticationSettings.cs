namespace CECommon.Interfaces
{
    /// <summary>
    /// A logon profile of a connector: its user and password.
    /// </summary>
    public interface IAuthenticationSettings
    {
        string UserName { get; set; }

        string PassWord { get; set; }
    }
}
