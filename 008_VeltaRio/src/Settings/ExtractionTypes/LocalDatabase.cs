using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CEActRouting.Settings;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// A database held in a text file (.txt, .csv): a line of column names, then a record a line,
    /// values separated by ';'.
    /// </summary>
    [Serializable]
    public class LocalDatabase : BaseDatabase
    {
        /// <summary>
        /// Path of the file; a relative path starts from the project folder.
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Returns each record as its values of the columns used, by column name.
        /// </summary>
        public List<List<KeyValuePair<string, string>>> ReadRecords(Guid projectId)
        {
            string[] lines = File.ReadAllLines(ProjectsCollection.ParseRelativePath(ConnectionString, projectId));
            string[] columns = lines.First().Split(';');
            return lines.Skip(1).Where(p => !string.IsNullOrWhiteSpace(p)).Select(line =>
            {
                string[] values = line.Split(';');
                return columns.Select((column, index) => new KeyValuePair<string, string>(column.Trim(), index < values.Length ? values[index].Trim() : ""))
                    .Where(p => !SelectedColumns.Any() || SelectedColumns.Contains(p.Key, StringComparer.OrdinalIgnoreCase))
                    .ToList();
            }).ToList();
        }
    }
}
