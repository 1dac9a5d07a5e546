namespace CECommon
{
    /// <summary>
    /// How an MS Graph connection authenticates. The device code flow is spelled two ways by its
    /// callers: the second spelling is the same value.
    /// </summary>
    public enum MsGraphAuthTypes
    {
        Delegated,
        DeviceCode,
        ClientCredentials,
        DelegatedDeviceCode = DeviceCode
    }
}
