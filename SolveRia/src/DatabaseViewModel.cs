/*
 * View-model wrapping one BaseDataset as a tree item in the databases list. Its property setters
 * write straight through to the wrapped dataset and raise change notifications. EditItem opens a
 * settings dialog on a separately loaded dataset object and picks the dialog's inner view model
 * from that object's runtime type. When the dialog closes, Dialog_PreviewClosed re-reads the
 * dataset from DatabasesCollection by Id and puts this item back into the parent's list so the
 * tree shows the edited state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CECommonUI;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;
using Dictionary = VeltaRio.Settings.ExtractionTypes.Dictionary;

namespace SolveRia;

/// <summary>
/// Wraps a dataset and exposes its fields for binding; the dataset reference can be swapped after
/// editing.
/// </summary>
public class DatabaseViewModel : TreeViewItemViewModel, IGuidIdentified, ISettingsObjectViewModel, IDisposable
{
    /// <summary>
    /// List handed on to LoadSettingsCopy and to the settings dialog when editing.
    /// </summary>
    private List<BaseDataset> databases;
    private string linkedTo;
    private string typeDesc;

    public DatabaseViewModel(TreeViewItemViewModel parent, BaseDataset database, string typeDesc, string linkedTo, List<BaseDataset> databases) : base(parent, false)
    {
        this.Database = database;
        this.typeDesc = typeDesc;
        this.linkedTo = linkedTo;
        this.databases = databases;

    }



    public List<BaseDataset> Databases
    {
        get
        {
            return databases;
        }
    }

    public ISettingsObject SettingsObject
    {
        get { return this.Database; }
    }

    public BaseDataset Database { get; set; }

    public override string Name
    {
        get
        {
            return this.Database.Name;
        }
        set
        {
            // A name is taken only if no other dataset in DatabasesCollection already has it,
            // compared ignoring case and skipping this same object. For example, with "Sales"
            // present, typing "sales" is rejected and an error is sent. The change notification is
            // raised either way, so on rejection the bound field shows the stored name again.
            if (this.Database.Name == null || !this.Database.Name.Equals(value))
            {
                if (!DatabasesCollection.AllItems.Any(p => p.Name.Equals(value, StringComparison.InvariantCultureIgnoreCase) && (p != this.Database)))
                {
                    this.Database.Name = value;
                }
                else
                {
                    MessageHandler.SendError(String.Format("A database with name '{0}' already exists.", value));
                }
                OnPropertyChanged("Name");
            }
        }
    }


    public string Description
    {
        get
        {
            return this.Database.Description;
        }
        set
        {
            if (this.Database.Description == null || !this.Database.Description.Equals(value))
            {
                this.Database.Description = value;
                OnPropertyChanged("Description");
            }
        }
    }

    public Guid Id
    {
        get
        {
            return this.Database.Id;
        }
        set
        {
            if (!this.Database.Id.Equals(value))
            {
                this.Database.Id = value;
                OnPropertyChanged("Id");
            }
        }
    }

    public string ConnectionString
    {
        get
        {
            //strip sensitive data
            if (string.IsNullOrWhiteSpace(Database.ConnectionString))
                return "";
            // Removes every segment starting with "passw" (any case) up to and including the next
            // ";" or the string end. For example, "Server=x;Password=y;Db=z" becomes
            // "Server=x;Db=z". Returns "" for a null or blank connection string.
            return System.Text.RegularExpressions.Regex.Replace(Database.ConnectionString, "passw[^;]*(;|$)", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }
    }

    public string LinkedTo
    {
        get
        {
            return linkedTo;
        }
        set
        {
            linkedTo = value;
            OnPropertyChanged("LinkedTo");
        }
    }

    public void EditItem(bool loadNoConnect)
    {
        MessageHandler.SendMessage(string.Format(Properties.Resources.Message_EditProfile, Name));
        // The dialog edits the object returned here, not this.Database; Dialog_PreviewClosed picks
        // up the result afterwards.
        BaseDataset settings = DatabasesCollection.LoadSettingsCopy(Id, Databases);
        //create ViewModel
        List<object> args = new List<object> { settings, loadNoConnect };
        // Checks run in sequence, so when a dataset matches more than one type, the last matching
        // check decides. Each chosen view model is built by reflection with the (dataset,
        // loadNoConnect) argument order held in args.
        Type ViewModel = typeof(object);
        if (settings is Dictionary)
            ViewModel = typeof(DictionaryViewModel);
        if (settings is LocalDatabase)
            ViewModel = typeof(LocalDatabaseViewModel);
        if (settings is RelationalDatabase)
            ViewModel = typeof(RelationalDatabaseViewModel);

        BaseDatasetViewModel vm = (BaseDatasetViewModel)Activator.CreateInstance(ViewModel, args.ToArray());
        SettingsDialogViewModel settingsVm = new SettingsDialogViewModel(vm, this, settings.GetType().ToString(), this.Databases);
        // Matching on window title lets only one dialog exist per DialogName; a second edit
        // request brings the open one forward instead.
        var existingDialog = System.Windows.Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Title.Equals(settingsVm.DialogName));

        if (existingDialog == null)
        {
            var dialogLayout = new SettingsDialog();
            dialogLayout.PreviewClosed += Dialog_PreviewClosed;
            dialogLayout.DataContext = settingsVm;
            // Owner is the first window in the application's window list.
            dialogLayout.Owner = (System.Windows.Controls.ContentControl)System.Windows.Application.Current.Windows[0];
            // Database-backed datasets open maximized; other datasets keep the default window
            // size.
            if (Database is BaseDatabase)
            {
                dialogLayout.WindowState = System.Windows.WindowState.Maximized;
            }
            dialogLayout.Show();
        }
        else
        {
            existingDialog.Activate();
        }

    }

    private void Dialog_PreviewClosed(object sender, Telerik.Windows.Controls.WindowPreviewClosedEventArgs e)
    {

        // Rebinds this item to the dataset DatabasesCollection now holds for the same Id. First
        // throws if that Id is gone.
        this.Database = DatabasesCollection.AllItems.First(p => p.Id.Equals(this.Database.Id));

        //refresh item
        for (var i = 0; i < (this.Parent as DatabasesViewModel).Items.Count; i++)
        {
            // Reassigning the slot in the parent's Items list replaces the entry so bound views
            // pick up the refreshed item.
            if (this.Id.Equals((this.Parent as DatabasesViewModel).Items[i].Id))
            {
                (this.Parent as DatabasesViewModel).Items[i] = this;
            }
        }

        (sender as SettingsDialog).PreviewClosed -= Dialog_PreviewClosed;
        // Unsubscribing first drops the dialog's reference to this handler; focus then returns to
        // the first application window.
        System.Windows.Application.Current.Windows[0].Activate();
    }

}
