/*
 * Binds a database dataset's settings to a view: its connection string, fuzzy-search flag, record
 * ID column and a preview table. Changing the connection string reloads the preview through
 * UpdateDataGrid. That call replaces DataList and then raises change notices for
 * RecordIdColumnList and RecordIdColumn, so bound controls read them again. Each read of
 * RecordIdColumnList rebuilds it from the settings' preview captions, with a placeholder as the
 * first entry, and RecordIdColumn falls back to that placeholder. Derived types react to each
 * reload by overriding UpdateSelectedColumns.
 */
using CECommon;
using CECommon.Structures;
using CECommonUI;
using System;
using VeltaRio.Settings.ExtractionTypes;
using System.Data;
using System.Linq;
using Telerik.Windows.Data;
using SolveRia.Properties;

namespace SolveRia
{
    public abstract class BaseDatabaseViewModel : BaseDatasetViewModel
    {
        /// <summary>
        /// Reused across reads of RecordIdColumnList; its first entry is the placeholder that the
        /// RecordIdColumn setter compares against.
        /// </summary>
        private RadObservableCollection<String> recordIdColumnList;
        private DataView dataList;

        public BaseDatabaseViewModel(BaseDataset database) : base(database)
        {
        }

        /// <summary>
        /// Null when the wrapped dataset is not a BaseDatabase; the members below that read it then
        /// throw NullReferenceException, except UpdateDataGrid, which reports the failure as a
        /// popup.
        /// </summary>
        public BaseDatabase Settings
        {
            get
            {
                return Database as BaseDatabase;
            }
        }

        public override string ConnectionString
        {
            get { return  Database.ConnectionString; }
            set 
            {
                // A null stored string always counts as a change; otherwise the comparison is
                // case-sensitive, so only a differing value reloads the preview.
                if (Database.ConnectionString == null || !Database.ConnectionString.Equals(value))
                {
                    Database.ConnectionString = value;
                    OnPropertyChanged("ConnectionString");
                    EditDictionaryCommand.InvalidateCanExecute();
                    // The reload runs on every change, and UpdateSelectedColumns then runs even
                    // when the reload failed and was reported as a popup.
                    UpdateDataGrid();
                    UpdateSelectedColumns(false);
                }
            }
        }

        /// <summary>
        /// Hook called with false after each reload and each connection string change; the base
        /// does nothing.
        /// </summary>
        protected virtual void UpdateSelectedColumns(bool loadNoConnect)
        {
        }

        public bool IsFuzzySearch
        {
            get
            {
                return Settings.IsFuzzySearch;
            }
            set
            {
                if (Settings.IsFuzzySearch != value)
                {
                    Settings.IsFuzzySearch = value;

                    OnPropertyChanged("IsFuzzySearch");
                }
            }
        }

        public string RecordIdColumn
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(Settings.RecordIdColumn))
                {
                    return Settings.RecordIdColumn;
                }
                // With no stored column this returns the placeholder, because the getter always
                // puts it first; for example, captions Id and Name give the list placeholder, Id,
                // Name, and the value is the placeholder.
                return RecordIdColumnList.FirstOrDefault();
            }
            set
            {
                // A null value, such as a selection cleared while the list is rebuilt, keeps the
                // stored column.
                if (value == null)
                {
                    return;
                }
                // Choosing the placeholder, in any letter case, stores null, so "no unique column"
                // is never saved as a column name.
                if (!value.Equals(recordIdColumnList != null ? recordIdColumnList.First() : "<No unique column>", StringComparison.InvariantCultureIgnoreCase))
                {
                    Settings.RecordIdColumn = value;
                }
                else
                {
                    Settings.RecordIdColumn = null;
                }
                OnPropertyChanged("RecordIdColumn");
            }
        }

        public RadObservableCollection<String> RecordIdColumnList
        {
            get
            {
                // Every read rebuilds the list, so raising a change notice for this property is
                // enough to pick up new captions.
                if (recordIdColumnList == null)
                {
                    recordIdColumnList = new RadObservableCollection<string>();
                }
                // Notifications are held while the list is emptied and refilled, so bound controls
                // see one change rather than one per item.
                recordIdColumnList.SuspendNotifications();
                recordIdColumnList.Clear();
                recordIdColumnList.Add("<No unique column>");
                if (Settings.DataListPreviewCaptions != null)
                {
                    recordIdColumnList.AddRange(Settings.DataListPreviewCaptions);
                }
                recordIdColumnList.ResumeNotifications();

                return recordIdColumnList;
            }
        }

        public void UpdateDataGrid()
        {
            try
            {
                // If loading throws, the catch below shows the message, DataList keeps its old
                // view and none of the change notices below are raised.
                var dataTable = Settings.LoadDatabasePreview();
                if (dataTable != null)
                {
                    DataList = dataTable.DefaultView;
                }
                else
                {
                    DataList = null;
                }
                // These notices make bindings read the getters again, which rebuilds the list from
                // the captions after the new preview.
                OnPropertyChanged("RecordIdColumnList");
                OnPropertyChanged("RecordIdColumn");
                UpdateSelectedColumns(false);
            }
            catch (Exception ex)
            {
                MessageHandler.SendPopupError(Resources.Message_Database_Title, String.Format(Resources.Message_Error_DatabaseInvalid, ex.Message));
            }
        }

        public DataView DataList
        {
            get { return dataList; }
            set
            {
                dataList = value;
                OnPropertyChanged("DataList");
            }
        }
    }
}
