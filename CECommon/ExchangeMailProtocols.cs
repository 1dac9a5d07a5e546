namespace CECommon
{
    /// <summary>
    /// How mails are read from Exchange.
    /// </summary>
    public enum ExchangeMailProtocols
    {
        Ews,
        MsGraph
    }
}
