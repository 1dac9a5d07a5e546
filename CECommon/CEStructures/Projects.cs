namespace CEStructures
{
    /// <summary>
    /// A row of the Projects table.
    /// </summary>
    public class Projects
    {
        public int Id { get; set; }

        public bool IsActive { get; set; }

        public string Name { get; set; }

        public string LogFolder { get; set; }

        /// <summary>
        /// Kind of the services that run the project's configuration when it is active.
        /// </summary>
        public CECommon.Structures.ServiceTypes? ServiceType { get; set; }

        /// <summary>
        /// Full name of the project's configuration file.
        /// </summary>
        public string ConfigFileName { get; set; }
    }
}
