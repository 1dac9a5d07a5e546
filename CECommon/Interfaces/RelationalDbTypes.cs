/*
 * Server kinds that a relational database setting's DbType can name.
 */
namespace CECommon.Interfaces
{
    public enum RelationalDbTypes
    {
        SqlServer,
        Oracle
    }
}
