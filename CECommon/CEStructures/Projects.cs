namespace CEStructures
{
    /// <summary>
    /// A row of the Projects table.
    /// </summary>
    public class Projects
    {
        public int Id { get; set; }

        public bool IsActive { get; set; }

        public string LogFolder { get; set; }
    }
}
