/*
 * Settings view-model for a relational database. It keeps a checkable list of column names that is
 * bound to the dataset's SelectedColumns. It also keeps one view-model per supported database
 * type, SQL Server and Oracle, and the dataset's DbType decides which one is selected. The
 * constructor first connects and loads preview data unless loadNoConnect is set, then builds the
 * column list and only after that adds the type view-models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using VeltaRio.Settings.ExtractionTypes;
using SolveRia.Helper_Classes;
using SolveRia.Interfaces;
using Telerik.Windows.Data;
using CEActRouting.Settings;

namespace SolveRia;

public class RelationalDatabaseViewModel : BaseDatabaseViewModel, IRelationalDataBaseViewModel
{
    private List<BaseDbTypeViewModel> dbTypeViewModels;
    private RadObservableCollection<CheckedListItem<string>> selectedColumns;

    /// <summary>
    /// Has three paths. With loadNoConnect set, the list is built from the stored selected columns
    /// alone. Otherwise, when preview captions exist, the connection counts as made: stored columns
    /// missing from the captions are reported, and the list is rebuilt from the captions either
    /// with no mismatch or after the user confirms. When the user declines, the list stays as it
    /// was. With no captions, nothing changes.
    /// </summary>
    protected override void UpdateSelectedColumns(bool loadNoConnect)
    {
        if (!loadNoConnect)
        {
            if (((BaseDatabase)this.RelationalDatabase).DataListPreviewCaptions != null)
            {
                IsConnected = true;

                var mismatchedColumns = new StringBuilder();
                foreach (var columnName in ((BaseDatabase)this.RelationalDatabase).SelectedColumns)
                {
                    // Column names are compared ignoring case, so a stored "ID" matches a caption
                    // "id".
                    if (!((BaseDatabase)this.RelationalDatabase).DataListPreviewCaptions.Any(p => p.Equals(columnName, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        mismatchedColumns.AppendLine(string.Format(Properties.Resources.Message_Error_DatabaseInvalidColumn, columnName));
                    }
                }

                if (mismatchedColumns.Length > 0)
                {
                    if (MessageHandler.SendConfirm(Properties.Resources.Message_Error_DatabaseColumnMismatch_Title, string.Format(Properties.Resources.Message_Error_DatabaseColumnMismatch, mismatchedColumns.ToString())))
                    {
                        ((BaseDatabase)this.RelationalDatabase).GenerateSelectedColumns(); 

                        SelectedColumns.Clear();
                        foreach (var columnName in this.RelationalDatabase.DataListPreviewCaptions)
                        {
                            // Each item is tied to the dataset's SelectedColumns collection,
                            // passed as its first argument.
                            CheckedListItem<string> listItem = new CheckedListItem<string>(((BaseDatabase)this.RelationalDatabase).SelectedColumns, columnName, columnName);
                            SelectedColumns.Add(listItem);
                        }
                    }
                }
                else
                {
                    SelectedColumns.Clear();
                    foreach (var columnName in this.RelationalDatabase.DataListPreviewCaptions)
                    {
                        CheckedListItem<string> listItem = new CheckedListItem<string>(((BaseDatabase)this.RelationalDatabase).SelectedColumns, columnName, columnName);
                        SelectedColumns.Add(listItem);
                    }
                }
            }
        }
        else
        {
            SelectedColumns.Clear();

            foreach (var columnName in ((BaseDatabase)this.RelationalDatabase).SelectedColumns)
            {
                CheckedListItem<string> listItem = new CheckedListItem<string>(((BaseDatabase)this.RelationalDatabase).SelectedColumns, columnName, columnName);
                SelectedColumns.Add(listItem);
            }
        }

    }

    public RelationalDatabase RelationalDatabase
    {
        get
        {
            return Database as RelationalDatabase;
        }
    }

    protected override void Browse()
    {
    }

    public BaseDbTypeViewModel SelectedDbTypeViewModel
    {
        get
        {
            // Returns the view-model whose DbType equals the dataset's, or null when none in the
            // list matches.
            return DbTypeViewModels.Find(delegate (BaseDbTypeViewModel i)
            { return i.DbType == this.RelationalDatabase.DbType; });
        }
        set
        {
            // A new selection only changes the dataset's DbType; the type view-models themselves
            // stay in the list.
            if (this.RelationalDatabase.DbType != value.DbType)
            {
                this.RelationalDatabase.DbType = value.DbType;
                OnPropertyChanged("SelectedDbTypeViewModel");
            }
        }
    }

    public List<BaseDbTypeViewModel> DbTypeViewModels
    {
        get
        {
            if (dbTypeViewModels == null)
            {
                dbTypeViewModels = new List<BaseDbTypeViewModel>();
            }

            return dbTypeViewModels;
        }
    }

    public bool IsDatabaseValid { get; set; }

    public RadObservableCollection<CheckedListItem<string>> SelectedColumns
    {
        get
        {
            if (selectedColumns == null)
            {
                selectedColumns = new RadObservableCollection<CheckedListItem<string>>();
            }

            return selectedColumns;
        }
    }

    public RelationalDatabaseViewModel(BaseDataset database, bool loadNoConnect)
        : base(database)
    {
        // Without a connection, IsConnected is set to false and columns come from the stored
        // selection only.
        if (!loadNoConnect) UpdateDataGrid();
        else IsConnected = false;

        UpdateSelectedColumns(loadNoConnect);

        // Both type view-models share the same dataset and this parent, each with its own
        // RelationalDbTypes value.
        DbTypeViewModels.Add(new DbTypeSqlServerViewModel(database as IRelationalDataBaseSettings, RelationalDbTypes.SqlServer, this, true));
        DbTypeViewModels.Add(new DbTypeOracleViewModel(database as IRelationalDataBaseSettings, RelationalDbTypes.Oracle, this, true));
    }
}
