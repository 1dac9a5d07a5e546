using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using CEActRouting.Settings;
using CECommon;
using CECommon.Interfaces;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// A database held in a text file (.txt, .csv): a line of column names, then a record a line,
    /// values separated by Delimiter (';' unless set).
    /// </summary>
    [Serializable]
    public class LocalDatabase : BaseDatabase
    {
        public string Delimiter { get; set; } = ";";

        /// <summary>
        /// How the values of each column used are matched.
        /// </summary>
        public List<ILocalDatabaseField> FieldSettings { get; set; } = new List<ILocalDatabaseField>();

        /// <summary>
        /// Returns each record as its values of the columns used, by column name.
        /// </summary>
        public List<List<KeyValuePair<string, string>>> ReadRecords(Guid projectId)
        {
            string[] lines = File.ReadAllLines(ProjectsCollection.ParseRelativePath(ConnectionString, projectId));
            string[] columns = lines.First().Split(Delimiter);
            return lines.Skip(1).Where(p => !string.IsNullOrWhiteSpace(p)).Select(line =>
            {
                string[] values = line.Split(Delimiter);
                return columns.Select((column, index) => new KeyValuePair<string, string>(column.Trim(), index < values.Length ? values[index].Trim() : ""))
                    .Where(p => !SelectedColumns.Any() || SelectedColumns.Contains(p.Key, StringComparer.OrdinalIgnoreCase))
                    .ToList();
            }).ToList();
        }

        /// <summary>
        /// The locator the designer is testing against this database.
        /// </summary>
        public BaseLocator DesignerLocatorTemp { get; set; }

        /// <summary>
        /// The records read for a designer test; null until loaded and after unloading.
        /// </summary>
        public List<List<KeyValuePair<string, string>>> DataList { get; private set; }

        public void LoadDataListLocator()
        {
            DataList = ReadRecords(Global.LoadedConfigId);
        }

        public void UnloadDatabase()
        {
            DataList = null;
            DesignerLocatorTemp = null;
        }

        /// <summary>
        /// All records of the file, a column per column name; null without a file name.
        /// </summary>
        public override DataTable LoadDatabasePreview()
        {
            if (string.IsNullOrWhiteSpace(ConnectionString))
                return null;
            string[] lines = File.ReadAllLines(ProjectsCollection.ParseRelativePath(ConnectionString, Global.LoadedConfigId));
            DataTable table = new DataTable(Name);
            foreach (string column in lines.First().Split(Delimiter))
                table.Columns.Add(column.Trim());
            foreach (string line in lines.Skip(1).Where(p => !string.IsNullOrWhiteSpace(p)))
                table.Rows.Add(line.Split(Delimiter).Take(table.Columns.Count).Select(p => p.Trim()).ToArray());
            DataListPreviewCaptions = table.Columns.Cast<DataColumn>().Select(p => p.ColumnName).ToList();
            return table;
        }
    }
}
