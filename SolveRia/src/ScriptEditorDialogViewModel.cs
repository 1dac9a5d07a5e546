/*
 * Backs two dialogs: a script editor and a prompt for a script name. The editor's save commands
 * persist the document through Scripting and close the RadWindow passed as the command parameter
 * with DialogResult true. Save As first shows the name dialog, whose save command is enabled only
 * while IsNameValid accepts the typed name, and saves under that name only if the dialog was
 * confirmed. Choosing an event jumps to its handler in the code, adding an empty override first if
 * none is found.
 */
using CEActAnnotations.Settings;
using CECommon;
using CEScripting;
using CEScriptingUI.ViewModels;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Controls;

namespace SolveRia;

public class ScriptEditorDialogViewModel : ViewModelBase
{
    KeyValuePair<string, string> selectedEvent;
    #region ScriptEditor
    DelegateCommand saveCommand;
    DelegateCommand saveAsCommand;
    /// <summary>
    /// The editor is generated for the given script and folder, and both Save As and script testing
    /// start visible.
    /// </summary>
    public ScriptEditorDialogViewModel(string scriptName, string folderName, string defaultScript)
    {
        ScriptEditorVm = new ScriptEditorViewModel(Scripting.GenerateEditor(scriptName, folderName, defaultScript), folderName);
        ScriptName = scriptName;
        SaveAsVisibility = Visibility.Visible;
        TestScriptVisibility = Visibility.Visible;
    }

    public string ScriptName { get; set; }
    public Visibility SaveAsVisibility { get; set; }
    public Visibility TestScriptVisibility { get; set; }
    public ScriptEditorViewModel ScriptEditorVm { get; set; }

    public KeyValuePair<string, string> SelectedEvent
    {
        get
        {
            return selectedEvent;
        }
        // Searches for the event key; only if it is not found is an override with the signature in
        // Value and an empty body appended, then the document is formatted and searched again for
        // the inserted signature so the caret lands on it.
        set
        {
            selectedEvent = value;
            if (!ScriptEditorVm.CodeEditorVm.SearchText(value.Key))
            {
                Scripting.AddOverrideMethod(ScriptEditorVm.Document, value.Value + "{ }");
                ScriptEditorVm.CodeEditorVm.FormatDocumentCommand.Execute(null);
                ScriptEditorVm.CodeEditorVm.SearchText(value.Value);
            }
        }
    }

    /// <summary>
    /// Re-queried from Scripting on every read for the editor's folder; keys are search text and
    /// values are method signatures, as used by SelectedEvent.
    /// </summary>
    public Dictionary<string, string> EventsList
    {
        get
        {
            return Scripting.GetAllMethods(ScriptEditorVm.FolderName);
        }
    }



    /// <summary>
    /// Created lazily on first read and always executable; the command parameter must be the
    /// dialog's RadWindow, or the cast throws.
    /// </summary>
    public DelegateCommand SaveCommand
    {
        get
        {
            if (saveCommand == null)
            {
                saveCommand = new DelegateCommand(
                (p) =>
                {
                    Save((RadWindow)p);
                },
                (p) =>
                {
                    return true;
                }
                );
            }
            return saveCommand;
        }
    }
    public DelegateCommand SaveAsCommand
    {
        get
        {
            if (saveAsCommand == null)
            {
                saveAsCommand = new DelegateCommand(
                (p) =>
                {
                    SaveAs((RadWindow)p);
                },
                (p) =>
                {
                    return true;
                }
                );
            }
            return saveAsCommand;
        }
    }

    /// <summary>
    /// A null window is tolerated: the document is saved and nothing is closed.
    /// </summary>
    protected void Save(RadWindow w)
    {
        Scripting.DocumentSave(ScriptEditorVm.Document);
        if (w != null)
        {
            w.DialogResult = true;
            w.Close();
        }
    }
    protected void SaveAs(RadWindow w)
    {
        var oldName = ScriptEditorVm.DocumentName;
        // The name dialog is prefilled with the current script name, which IsNameValid rejects
        // while that class already exists, so the user must change it.
        var sdvm = new ScriptNameDialogViewModel("Save script as", ScriptName);
        var dialog = new ScriptNameDialog { Owner = w, DataContext = sdvm };
        dialog.ShowDialog();
        // DialogResult is nullable; a dialog closed without a result counts as cancelled and
        // nothing is saved.
        if (dialog.DialogResult.GetValueOrDefault())
        {
            Scripting.DocumentSaveAs(ScriptEditorVm.Document, sdvm.ScriptName);
            if (w != null)
            {
                w.DialogResult = true;
                w.Close();
            }
        }
    }
    #endregion
}

public class ScriptNameDialogViewModel : ViewModelBase
{
    #region Editing of the name of the script
    string scriptName;
    DelegateCommand saveNameCommand;

    public ScriptNameDialogViewModel(string title, string oldName)
    {
        ScriptName = oldName;
        this.Title = title;
    }
    public string Title { get; set; }
    public string Body { get; set; }

    /// <summary>
    /// The setter also raises IsNameValid so bindings and the save command's enabled state refresh
    /// on each edit.
    /// </summary>
    public string ScriptName
    {
        get
        {
            return scriptName;
        }
        set
        {
            scriptName = value;
            OnPropertyChanged("ScriptName");
            OnPropertyChanged("IsNameValid");
        }
    }

    public DelegateCommand SaveNameCommand
    {
        get
        {
            if (saveNameCommand == null)
            {
                saveNameCommand = new DelegateCommand(
                (p) =>
                {
                    SaveName((RadWindow)p);
                },
                (p) =>
                {
                    return IsNameValid;
                }
                );
            }
            return saveNameCommand;
        }
    }

    /// <summary>
    /// Rechecks validity because the command can be invoked regardless of whether the UI honoured
    /// CanExecute.
    /// </summary>
    protected void SaveName(RadWindow w)
    {
        if (IsNameValid)
        {
            w.DialogResult = true;
            w.Close();
        }
    }
    #endregion

    /// <summary>
    /// A name passes only if it is not null or whitespace, Scripting reports it as a valid class
    /// name and no class with that name exists yet; for example "" or an existing script's name
    /// returns false.
    /// </summary>
    public bool IsNameValid
    {
        get
        {
            if (string.IsNullOrWhiteSpace(scriptName))
            {
                return false;
            }
            if (Scripting.ClassNameExists(scriptName) || !Scripting.IsValidClassName(scriptName))
            {
                return false;
            }
            return true;
        }
    }
}
