namespace SolveRia.Interfaces
{
    /// <summary>
    /// A screen whose database connection the database type panels edit; they mark it invalid on
    /// every edit and valid after a successful connection test.
    /// </summary>
    public interface IRelationalDataBaseViewModel
    {
        bool IsDatabaseValid { get; set; }
    }
}
