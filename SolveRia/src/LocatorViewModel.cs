/*
 * Represents one locator in the settings tree and handles renaming and editing it. Renames are
 * checked for uniqueness across all locators and, for script locators, against the scripting rules
 * before being written to Locator. EditItem opens a settings dialog on a copy of the locator
 * loaded by Id and picks the dialog view model from the copy's runtime type. When that dialog
 * closes, the handler re-fetches the locator from LocatorsCollection and puts this node back into
 * the parent's Items.
 */
using CECommon.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CEImport;
using CECommonUI;
using Telerik.Windows.Controls;
using VeltaRio.Settings;
using CEScripting;
using System;
using VeltaRio.Settings.ExtractionTypes;
using VeltaRio.Settings.Locators;

namespace SolveRia;
public sealed class LocatorViewModel : TreeViewItemViewModel, IGuidIdentified, ISettingsObjectViewModel, IDisposable
{
    /// <summary>
    /// Caller-owned list: RemoveLocator changes it, and EditItem passes it to LoadSettingsCopy and
    /// to the dialog view model.
    /// </summary>
    private List<BaseLocator> locators;
    private string linkedTo;
    private string typeDesc;

    public LocatorViewModel(TreeViewItemViewModel parent, BaseLocator locator, string typeDesc, string linkedTo, List<BaseLocator> locators) : base(parent, false)
    {
        Locator = locator;
        this.typeDesc = typeDesc;
        this.linkedTo = linkedTo;
        this.locators = locators;
    }

    public List<BaseLocator> Locators
    {
        get
        {
            return locators;
        }
    }
    public ISettingsObject SettingsObject
    {
        get
        {
            return Locator;
        }
    }
    public BaseLocator Locator { get; set; }

    #region Observable properties

    public override string Name
    {
        get { return Locator.Name; }
        set
        {
            // Trimming first means "  Invoice " is compared and stored as "Invoice"; a null value
            // stays null.
            value = value?.Trim();
            if (Locator.Name == null || !Locator.Name.Equals(value))
            {
                // The match ignores case and skips Locator itself by reference, so changing only
                // the case of its own name, as "invoice" to "Invoice", is accepted.
                if (!LocatorsCollection.AllItems.Any(p => p.Name.Equals(value, StringComparison.InvariantCultureIgnoreCase) && !ReferenceEquals(p, Locator)))
                {
                    if (Locator is ScriptLocator)
                    {
                        // Script names must also work as class names: the rename needs advanced
                        // mode, a valid class name and no existing class of that name.
                        if (MainSettings.IsAdvancedMode)
                        {
                            if (Scripting.ClassNameExists(value))
                            {
                                MessageHandler.SendPopupError(Properties.Resources.Message_ObjectName_Title, string.Format(Properties.Resources.Message_Error_ScriptNameExists, value));
                            }
                            else if (Scripting.IsValidClassName(value))
                            {
                                Locator.Name = value;
                            }
                            else
                            {
                                MessageHandler.SendPopupError(Properties.Resources.Message_ObjectName_Title, string.Format(Properties.Resources.Message_Error_CClassNameNotValid, value));
                            }
                        }
                        else
                        {
                            MessageHandler.SendPopupError(Properties.Resources.Message_ObjectName_Title, Properties.Resources.Message_Error_ScriptsNotInStandardMode);
                        }
                    }
                    else
                    {
                        Locator.Name = value;
                    }
                }
                else
                {
                    MessageHandler.SendPopupError(Properties.Resources.Message_ObjectName_Title, string.Format(Properties.Resources.Message_Error_LocatorNameExists, value));
                }
                // Raised whether or not the rename was accepted, so bound controls read Name again
                // and show the stored name after a rejection.
                OnPropertyChanged("Name");
            }
        }
    }

    public string Description
    {
        get { return Locator.Description; }
        set
        {
            if (Locator.Description == null || !Locator.Description.Equals(value))
            {
                Locator.Description = value;
                OnPropertyChanged("Description");
            }
        }
    }

    public Guid Id
    {
        get
        {
            return Locator.Id;
        }
        set
        {
            if (!Locator.Id.Equals(value))
            {
                Locator.Id = value;
                OnPropertyChanged("Id");
            }
        }
    }

    public string RecogProfileName
    {
        get
        {
            return Locator.RecogProfileName;
        }
    }
    /// <summary>
    /// Unlike the other setters, this one notifies even when the value is unchanged.
    /// </summary>
    public string LinkedTo
    {
        get { return linkedTo; }
        set
        {
            linkedTo = value;
            OnPropertyChanged("LinkedTo");
        }
    }

    #endregion

    #region context menu

    /// <summary>
    /// Removes the locator only from the list passed to the constructor.
    /// </summary>
    internal void RemoveLocator()
    {
        locators.Remove(Locator);
    }

    #endregion

    public void EditItem()
    {
        BaseLocatorViewModel dialogVm;

        ScrollBarVisibility scrollBarVisibility = ScrollBarVisibility.Auto;
        MessageHandler.SendMessage(string.Format(Properties.Resources.Message_EditProfile, Name));
        // The dialog edits this copy, not Locator; Dialog_PreviewClosed later takes the current
        // object from LocatorsCollection rather than reading the copy back.
        BaseLocator settingsCopy = LocatorsCollection.LoadSettingsCopy(Id, Locators);

        List<object> parameters = [settingsCopy];

        // The checks are independent ifs, so when the copy matches several listed types, the last
        // matching check decides the view model.
        Type handlerType = typeof(object);
        if (settingsCopy is BarcodeLocator)
        {
            handlerType = typeof(BarcodeFormatLocatorViewModel);
        }
        if(settingsCopy is FormatLocator)
        {
            handlerType = typeof(TextFormatLocatorViewModel);
        }
        if (settingsCopy is ScriptLocator)
        {
            scrollBarVisibility = ScrollBarVisibility.Disabled;
            handlerType = typeof(ScriptLocatorViewModel);
        }
        if (settingsCopy is ComboLocator)
        {
            handlerType = typeof(ComboLocatorViewModel);
        }
        if (settingsCopy is TableLocator)
        {
            handlerType = typeof(TableLocatorViewModel);
        }
        if (settingsCopy is MailHeaderLocator)
        {
            handlerType = typeof(MailHeaderLocatorViewModel);
        }
        if (settingsCopy is DatabaseLocator)
        {
            handlerType = typeof(DatabaseLocatorViewModel);
        }
        if (settingsCopy is ZoneLocator)
        {
            handlerType = typeof(ZoneLocatorViewModel);
        }
        if (settingsCopy is TrainableLocator)
        {
            handlerType = typeof(TrainableLocatorViewModel);
        }
        if (settingsCopy is InvoiceLocator)
        {
            handlerType = typeof(InvoiceLocatorViewModel);
        }
        if (settingsCopy is FunctionFileLocator)
        {
            handlerType = typeof(FunctionFileLocatorViewModel);
        }
        if (settingsCopy is ClassLocator)
        {
            handlerType = typeof(ClassLocatorViewModel);
        }
        if (settingsCopy is OnnxClassifierLocator)
        {
            handlerType = typeof(OnnxClassifierLocatorViewModel);
        }
        if (settingsCopy is SelectionListModelLocator)
        {
            handlerType = typeof(SelectionListModelLocatorViewModel);
        }
        if (settingsCopy is SelectionListLocator)
        {
            handlerType = typeof(SelectionListLocatorViewModel);
        }
        if(settingsCopy is NlpLocator)
        {
            handlerType = typeof(NlpLocatorViewModel);
        }
        if (settingsCopy is PersonLocator)
        {
            handlerType = typeof(PersonLocatorViewModel);
        }
        if (settingsCopy is SignatureLocator)
        {
            handlerType = typeof(SignatureLocatorViewModel);
        }
        // Reflection calls the chosen type's constructor with the copy as its only argument, so
        // every type listed above needs a constructor that accepts it.
        dialogVm = (BaseLocatorViewModel)Activator.CreateInstance(handlerType, [.. parameters]);

        SettingsDialogViewModel vm = new(dialogVm, this, settingsCopy.GetType().ToString(), Locators)
        {
            ScrollBarVisibility = scrollBarVisibility
        };

        // An open window whose title equals the dialog name is brought forward instead of opening
        // a second dialog.
        Window w = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Title.Equals(vm.DialogName));
        if (w is null)
        {
            SettingsDialog dialog = new();
            // Subscribed before the dialog is shown; the handler unsubscribes itself.
            dialog.PreviewClosed += Dialog_PreviewClosed;
            dialog.DataContext = vm;
            // set owner = main window
            dialog.Owner = Application.Current.Windows[0];

            // Script and database locators open maximized and modal, so ShowDialog blocks until
            // they close; all others open non-modal.
            if (settingsCopy is ScriptLocator or DatabaseLocator)
            {
                dialog.WindowState = WindowState.Maximized;
                dialog.ShowDialog();
            }
            else
            {
                // Width is 80% of the primary screen, capped at 800: a width of 1920 gives 1536,
                // so 800; 900 gives 720. Height is 80% with no cap.
                dialog.Width = Math.Min(SystemParameters.PrimaryScreenWidth * 0.8, 800);
                dialog.Height = SystemParameters.PrimaryScreenHeight * 0.8;
                dialog.Show();
                // Checked after Show, keeping the top edge at least 30 units below the screen top.
                if (dialog.Top < 30)
                {
                    dialog.Top = 30;
                }
            }
        }
        else
        {
            w.Activate();
        }
    }

    /// <summary>
    /// Runs as the dialog closes. It needs the locator's Id to still be in
    /// LocatorsCollection.AllItems, since First throws otherwise, and the parent to be a
    /// LocatorsViewModel.
    /// </summary>
    private void Dialog_PreviewClosed(object sender, WindowPreviewClosedEventArgs e)
    {
        var dialogVm = (sender as SettingsDialog).DataContext;
        // reload settings from Settingscollection
        Locator = LocatorsCollection.AllItems.First(p => p.Id.Equals(Locator.Id));
        // replace in collection.
        for (int i = 0; i < (Parent as LocatorsViewModel).Items.Count; i++)
        {
            // Re-assigning this node to the slot with its Id makes the parent's Items see a
            // replacement of that entry, carrying the re-fetched Locator.
            if (Id.Equals((Parent as LocatorsViewModel).Items[i].Id))
            {
                (Parent as LocatorsViewModel).Items[i] = this;
            }
        }
        (sender as SettingsDialog).PreviewClosed -= Dialog_PreviewClosed;

        // Editing may have changed the recognition profile, so bindings to it are refreshed.
        OnPropertyChanged("RecogProfileName");

        // Returns focus to the first application window, the same one used as the dialog owner.
        Application.Current.Windows[0].Activate();
    }
}
