namespace CEScripting
{
    /// <summary>
    /// An assembly the scripts reference.
    /// </summary>
    public class AssemblyInfo
    {
        public string Name { get; set; }

        public string Path { get; set; }

        public string Version { get; set; }

        public string PublicKeyToken { get; set; }
    }
}
