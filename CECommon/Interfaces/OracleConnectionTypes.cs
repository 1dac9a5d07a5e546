namespace CECommon.Interfaces
{
    /// <summary>
    /// How an Oracle server is named: a TNS alias or a data source (host:port/service).
    /// </summary>
    public enum OracleConnectionTypes
    {
        Tns,
        DataSource
    }
}
