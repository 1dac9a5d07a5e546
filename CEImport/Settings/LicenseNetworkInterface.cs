namespace CEImport.Settings
{
    /// <summary>
    /// A network adapter of the server, as a licence request describes it.
    /// </summary>
    public class LicenseNetworkInterface
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string MacAddress { get; set; }

        public string IpV4Address { get; set; }

        public string IpV6Address { get; set; }
    }
}
