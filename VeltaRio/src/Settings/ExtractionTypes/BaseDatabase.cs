using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;
using CECommon.Structures;

namespace VeltaRio.Settings.ExtractionTypes
{
    /// <summary>
    /// A dataset of records with named columns: a text file or a table of a database server.
    /// </summary>
    [Serializable]
    public abstract class BaseDatabase : BaseDataset
    {
        public bool IsFuzzySearch { get; set; }

        /// <summary>
        /// The column that identifies a record; null when there is none.
        /// </summary>
        public string RecordIdColumn { get; set; }

        /// <summary>
        /// The columns used; empty uses all.
        /// </summary>
        public List<string> SelectedColumns { get; set; } = new List<string>();

        /// <summary>
        /// The column names of the last preview loaded; not saved.
        /// </summary>
        [XmlIgnore]
        public List<string> DataListPreviewCaptions { get; set; }

        /// <summary>
        /// Reads the records shown as the preview and sets DataListPreviewCaptions.
        /// </summary>
        public abstract DataTable LoadDatabasePreview();

        /// <summary>
        /// Uses every column of the last preview.
        /// </summary>
        public void GenerateSelectedColumns()
        {
            SelectedColumns = new List<string>(DataListPreviewCaptions ?? new List<string>());
        }
    }
}
