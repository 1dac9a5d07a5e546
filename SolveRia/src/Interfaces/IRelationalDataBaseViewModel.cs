namespace SolveRia.Interfaces
{
    /// <summary>
    /// A screen that edits a relational database connection through a database type panel.
    /// </summary>
    public interface IRelationalDataBaseViewModel
    {
        /// <summary>
        /// True after a successful connection test, false after an edit of the connection.
        /// </summary>
        bool IsDatabaseValid { get; set; }

        /// <summary>
        /// Loads the preview of the table chosen.
        /// </summary>
        void UpdateDataGrid();
    }
}
