/*
 * Binds a delimited text-file dataset's settings: its delimiter, file path, which columns are
 * selected and per-column matching options. Construction first loads the preview with
 * UpdateDataGrid, unless loadNoConnect is set. UpdateSelectedColumns then builds the
 * SelectedColumns check list from the preview captions or the saved selection.
 * RefreshFieldSettings then rebuilds both LocalDatabase.FieldSettings and Fields from the checked
 * items. The save actions prune FieldSettings down to the columns that are still selected, in
 * sorted order.
 */
using System.IO;
using System.Linq;
using System.Text;
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using VeltaRio.Settings.ExtractionTypes;
using VeltaRio.Settings.Databases;
using SolveRia.Helper_Classes;
using Oracle.ManagedDataAccess.Client;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using System;
using System.Collections.Generic;
using CEScripting;
using CEActRouting.Settings;

namespace SolveRia;

/// <summary>
/// Settings view model for a delimited text-file dataset, covering column selection and per-field
/// matching options.
/// </summary>
public class LocalDatabaseViewModel : BaseDatabaseViewModel, IScriptViewModel
{
    /// <summary>
    /// One view model per entry of LocalDatabase.FieldSettings, refilled by RefreshFieldSettings.
    /// </summary>
    private RadObservableCollection<LocalDatabaseFieldViewModel> fields;
    private DelegateCommand refreshFieldsCommand;
    /// <summary>
    /// Check items for the column picker; each item is given the dataset's own SelectedColumns
    /// list.
    /// </summary>
    private RadObservableCollection<CheckedListItem<string>> selectedColumns;
    public string Delimiter
    {
        get
        {
            return this.LocalDatabase.Delimiter;
        }
        set
        {
            // Strings compare by value here, so re-entering the same delimiter neither notifies
            // nor reloads the preview.
            if (this.LocalDatabase.Delimiter != value)
            {
                this.LocalDatabase.Delimiter = value;
                OnPropertyChanged("Delimiter");
                // The preview is reloaded because a new delimiter changes how the columns are
                // split.
                UpdateDataGrid();
            }
        }
    }

    public RadObservableCollection<LocalDatabaseFieldViewModel> Fields
    {
        get
        {
            // Created on first read so bindings never get null; afterwards it is cleared and
            // refilled, never replaced, so bound controls keep the same instance.
            if (fields == null)
            {
                fields = new RadObservableCollection<LocalDatabaseFieldViewModel>();
            }

            return fields;
        }
    }

    public DelegateCommand RefreshFieldsCommand
    {
        get
        {
            // Built once and reused; the second delegate always returns true, so the command is
            // never disabled.
            if (refreshFieldsCommand == null)
                refreshFieldsCommand = new DelegateCommand(
                    (p) =>
                    {
                        RefreshFieldSettings();
                    },
                    (p) =>
                    {
                        return true;
                    });
            return refreshFieldsCommand;
        }
    }

    protected override void UpdateSelectedColumns(bool loadNoConnect)
    {
        if (!loadNoConnect)
        {
            // With no preview captions this branch does nothing: IsConnected is not set and the
            // check list and Fields stay as they were.
            if (((BaseDatabase)this.LocalDatabase).DataListPreviewCaptions != null)
            {
                this.IsConnected = true;
                // Both lists are sorted in place, so the stored column order changes on load.
                this.LocalDatabase.SelectedColumns.Sort();
                ((BaseDatabase)this.LocalDatabase).DataListPreviewCaptions.Sort();

                var mismatchedColumns = new StringBuilder();
                foreach (var columnName in ((BaseDatabase)this.LocalDatabase).SelectedColumns)
                {
                    // A selected column missing from the preview, compared ignoring case, is
                    // listed in the mismatch prompt.
                    if (!((BaseDatabase)this.LocalDatabase).DataListPreviewCaptions.Any(p => p.Equals(columnName, StringComparison.InvariantCultureIgnoreCase)))
                    {
                        mismatchedColumns.AppendLine(string.Format(Properties.Resources.Message_Error_DatabaseInvalidColumn, columnName));
                    }
                }

                // For example, saved columns "A" and "B" against preview captions "a" and "C" list
                // only "B", since "A" matches "a" ignoring case.
                if (mismatchedColumns.Length > 0)
                {
                    // If the user declines, the check list is left unbuilt and the saved selection
                    // stays as it was.
                    if (MessageHandler.SendConfirm(Properties.Resources.Message_Error_DatabaseColumnMismatch_Title, string.Format(Properties.Resources.Message_Error_DatabaseColumnMismatch, mismatchedColumns.ToString())))
                    {
                        ((BaseDatabase)this.LocalDatabase).GenerateSelectedColumns();

                        // After the selection is regenerated, the list offers every preview
                        // caption, not just the saved ones.
                        SelectedColumns.Clear();
                        foreach (var columnName in ((BaseDatabase)this.LocalDatabase).DataListPreviewCaptions)
                        {
                            // The caption is passed twice, as both of the item's text arguments.
                            CheckedListItem<string> listItem = new CheckedListItem<string>(((BaseDatabase)this.LocalDatabase).SelectedColumns, columnName, columnName);
                            SelectedColumns.Add(listItem);
                        }
                    }
                    else
                    {
                        // Returning here also skips RefreshFieldSettings, so Fields is not rebuilt
                        // either.
                        return;
                    }
                }
                else
                {
                    SelectedColumns.Clear();
                    foreach (var columnName in ((BaseDatabase)this.LocalDatabase).DataListPreviewCaptions)
                    {
                        CheckedListItem<string> listItem = new CheckedListItem<string>(((BaseDatabase)this.LocalDatabase).SelectedColumns, columnName, columnName);
                        SelectedColumns.Add(listItem);
                    }
                }
                // Runs after both accepted paths, so the field options follow the new check list.
                RefreshFieldSettings();
            }
        }
        else
        {
            // Without a connection there is no preview, so only the saved selected columns are
            // listed.
            SelectedColumns.Clear();
            // The check items are built from the same list they are given, so every saved column
            // appears.
            foreach (var columnName in ((BaseDatabase)this.LocalDatabase).SelectedColumns)
            {
                CheckedListItem<string> listItem = new CheckedListItem<string>(((BaseDatabase)this.LocalDatabase).SelectedColumns, columnName, columnName);
                SelectedColumns.Add(listItem);
            }

            RefreshFieldSettings();
        }

    }



    public LocalDatabase LocalDatabase
    {
        get
        {
            return Database as LocalDatabase;
        }
    }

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

    /// <summary>
    /// Rebuilds the field settings from the checked columns, in their list order. Existing options
    /// are matched by name ignoring case, new columns get default settings, and unchecked columns
    /// lose theirs.
    /// </summary>
    public void RefreshFieldSettings()
    {
        List<ILocalDatabaseField> settings = new List<ILocalDatabaseField>();

        // For example, checked "Name" and "City" with stored settings only for "name" gives that
        // "name" object, then a new default field for "City". If two checked items differ only by
        // case, they both reuse the same stored object.
        foreach (var field in SelectedColumns.Where(p => p.IsChecked))
        {
            var existingField = LocalDatabase.FieldSettings.FirstOrDefault(p => p.Name.Equals(field.Name, StringComparison.InvariantCultureIgnoreCase));
            if (existingField != null)
            {
                settings.Add(existingField);
            }
            else
            {
                settings.Add(new LocalDatabaseField { Name = field.Name });
            }
        }

        // Stored before Fields is refilled, so each field view model wraps an object held in
        // FieldSettings, and its edits land in the dataset directly.
        LocalDatabase.FieldSettings = settings;
        Fields.Clear();
        settings.ForEach((p) => Fields.Add(new LocalDatabaseFieldViewModel(p, this)));
    }

    /// <summary>
    /// Two-argument signature used by Activator when opening the settings dialog.
    /// </summary>
    public LocalDatabaseViewModel(BaseDataset database, bool loadNoConnect)
        : base(database)
    {
        // Loads the preview first, because UpdateSelectedColumns reads the preview captions.
        if (!loadNoConnect) UpdateDataGrid();
        else IsConnected = false;

        UpdateSelectedColumns(loadNoConnect);
    }

    protected override void Browse()
    {
        BrowseHandler handler = new BrowseHandler();
        handler.DefaultExtension = ".*";
        // Unlike the word-list dataset, both .txt and .csv files are offered.
        handler.DefaultFilter = "Text Files (.txt .csv)|*.txt;*.csv";
        // The stored path may be relative to the loaded configuration; it is resolved only to
        // choose the dialog's starting folder.
        var path = ProjectsCollection.ParseRelativePath(this.ConnectionString, Global.LoadedConfigId);
        if (!string.IsNullOrWhiteSpace(path) && System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(path)))
        {
            handler.InitialDirectory = System.IO.Path.GetDirectoryName(path);
        }
        if (handler.OpenFileDialog())
        {
            ConnectionString = handler.SelectedLocation;        
            // Reloads right after the path changes so the column list matches the new file.
            UpdateDataGrid();
        }
    }

    /// <summary>
    /// Keeps only the field settings whose column is still selected, ordered by the sorted column
    /// names.
    /// </summary>
    public void OnSaveAction()
    {
        // Sorting in place changes the stored column order. Columns without a settings entry are
        // skipped rather than given defaults, which differs from RefreshFieldSettings.
        LocalDatabase.SelectedColumns.Sort();
        // For example, selected "b" and "a" with settings for "A" only give a list holding just
        // the "A" entry.
        var settings = new List<ILocalDatabaseField>();
        foreach (var name in this.LocalDatabase.SelectedColumns)
        {
            var existingField = LocalDatabase.FieldSettings.FirstOrDefault(p => p.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
            if (existingField != null)
            {
                settings.Add(existingField);
            }
        }

        LocalDatabase.FieldSettings = settings; 
    }

    /// <summary>
    /// Prunes and orders the field settings exactly as OnSaveAction does.
    /// </summary>
    public void OnSaveAsAction(string oldName = "")
    {
        LocalDatabase.SelectedColumns.Sort();
        var settings = new List<ILocalDatabaseField>();
        foreach (var name in this.LocalDatabase.SelectedColumns)
        {
            var existingField = LocalDatabase.FieldSettings.FirstOrDefault(p => p.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
            if (existingField != null)
            {
                settings.Add(existingField);
            }
        }
        LocalDatabase.FieldSettings = settings;
    }
}
