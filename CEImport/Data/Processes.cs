namespace CEImport.Data
{
    /// <summary>
    /// The database record of a document process. Members come with the parts that use them.
    /// </summary>
    public class Processes
    {
        public int Id { get; set; }
    }
}
