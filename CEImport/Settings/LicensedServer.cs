namespace CEImport.Settings
{
    /// <summary>
    /// A server a licence allows the services to run on.
    /// </summary>
    public class LicensedServer
    {
        public string Name { get; set; }
    }
}
