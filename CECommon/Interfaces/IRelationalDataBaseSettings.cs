namespace CECommon.Interfaces
{
    /// <summary>
    /// Where a relational database is reached.
    /// </summary>
    public interface IRelationalDataBaseSettings
    {
        string ConnectionString { get; set; }

        RelationalDbTypes DbType { get; set; }

        OracleConnectionTypes OracleConnectionType { get; set; }

        string OracleSchema { get; set; }

        /// <summary>
        /// The table or view the records are read from.
        /// </summary>
        string TableName { get; set; }
    }
}
