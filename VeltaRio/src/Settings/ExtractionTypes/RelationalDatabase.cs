/*
 * Loads a preview of at most 100 rows from the configured table of a SQL Server or Oracle database
 * and records its column names as the preview captions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using CECommon.Interfaces;
using Microsoft.Data.SqlClient;
using Oracle.ManagedDataAccess.Client;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// A table or view of a SQL Server or Oracle database.
    /// </summary>
    [Serializable]
    public class RelationalDatabase : BaseDatabase, IRelationalDataBaseSettings
    {
        /// <summary>
        /// Most records read for the preview.
        /// </summary>
        private const int PreviewRecords = 100;

        public RelationalDbTypes DbType { get; set; }

        public OracleConnectionTypes OracleConnectionType { get; set; }

        public string OracleSchema { get; set; }

        public string Prefix { get; set; }

        public string TableName { get; set; }

        /// <summary>
        /// The first records of the table; null until a table is chosen.
        /// </summary>
        public override DataTable LoadDatabasePreview()
        {
            // No query is made until both the connection and the table are set.
            if (string.IsNullOrWhiteSpace(ConnectionString) || string.IsNullOrWhiteSpace(TableName))
                return null;
            DataTable table = new DataTable(Name);
            // Any DbType other than Oracle is read as SQL Server.
            if (DbType == RelationalDbTypes.Oracle)
            {
                OracleCommandBuilder quote = new OracleCommandBuilder();
                // Names are quoted by the provider's command builder; the schema prefix is added
                // only when a schema is set.
                string name = (string.IsNullOrWhiteSpace(OracleSchema) ? "" : quote.QuoteIdentifier(OracleSchema) + ".") + quote.QuoteIdentifier(TableName);
                using (OracleDataAdapter adapter = new OracleDataAdapter("SELECT * FROM " + name, new OracleConnection(ConnectionString)))
                    adapter.Fill(0, PreviewRecords, table);
            }
            else
            {
                using (SqlDataAdapter adapter = new SqlDataAdapter("SELECT * FROM " + new SqlCommandBuilder().QuoteIdentifier(TableName), new SqlConnection(ConnectionString)))
                    adapter.Fill(0, PreviewRecords, table);
            }
            // The captions are updated only when a preview was actually loaded.
            DataListPreviewCaptions = table.Columns.Cast<DataColumn>().Select(p => p.ColumnName).ToList();
            return table;
        }
    }
}
