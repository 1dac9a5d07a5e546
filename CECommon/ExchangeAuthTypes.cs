namespace CECommon
{
    /// <summary>
    /// How an EWS connection authenticates.
    /// </summary>
    public enum ExchangeAuthTypes
    {
        Basic,
        OAuth2,
        ClientCredentials
    }
}
