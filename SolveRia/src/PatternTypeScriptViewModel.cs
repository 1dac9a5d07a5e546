/*
 * Lets the user choose the script class a script pattern runs, from the classes found in the
 * RulePatterns folder, and create, rename, remove or edit those scripts through modal dialogs. The
 * choice is stored as a class name on PatternTypeScript and exposed as an index into a list that
 * is reloaded from the folder on every read. The commands are built lazily, need advanced mode,
 * and have their CanExecute re-queried whenever the selection changes. Renaming rewrites the name
 * in every rule profile's pattern, and removal is allowed only while at most one use is counted
 * across rule profiles.
 */
namespace SolveRia;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using CECommon;

using CECommonUI;

using VeltaRio.Settings;
using VeltaRio.Settings.Patterns.PatternTypes;

using CEImport.Settings;

using CEScripting;

using Telerik.Windows.Data;
using Telerik.Windows.Controls;

public class PatternTypeScriptViewModel : PatternTypeSimpleViewModel
{
	/// <summary>
	/// Both constants are passed to the Scripting calls and to the editor dialog.
	/// </summary>
	private const string FolderName = "RulePatterns";
	private const string DefaultName = "SampleRulePattern";
	private RadObservableCollection<string> scriptNamesList;
	private DelegateCommand newScriptCommand;
	private DelegateCommand renameScriptCommand;
	private DelegateCommand removeScriptCommand;
	private DelegateCommand editScriptCommand;

	public PatternTypeScriptViewModel(TreeViewItemViewModel parent, PatternTypeSimple patternType)
		: base(parent, patternType)
	{
		// This PatternType hides the base one; the constructor fills the typed copy, which is null
		// if the pattern is not a PatternTypeScript.
		PatternType = patternType as PatternTypeScript;
	}

	public PatternTypeScript PatternType { get; set; }
	public int ScriptNameIndex
	{
		get
		{
			if (string.IsNullOrWhiteSpace(PatternType.ScriptClass))
			{
				return -1;
			}
			// Reading ScriptNamesList reloads the folder first; if the stored class is not found,
			// FirstOrDefault gives null and IndexOf returns -1.
			return this.ScriptNamesList.IndexOf(scriptNamesList.FirstOrDefault(p => p.Equals(this.PatternType.ScriptClass)));
		}
		set
		{
			// A negative index leaves ScriptClass unchanged but still notifies, so assigning -1
			// forces the bound selector to read the index again.
			if (value > -1)
			{
				PatternType.ScriptClass = this.scriptNamesList[value];
			}
			
			OnPropertyChanged("ScriptNameIndex");
			RenameScriptCommand.InvalidateCanExecute();
			EditScriptCommand.InvalidateCanExecute();
			RemoveScriptCommand.InvalidateCanExecute();
		}
	}

	public RadObservableCollection<string> ScriptNamesList
	{
		get
		{
			if (scriptNamesList == null)
			{
				scriptNamesList = new RadObservableCollection<string>();
			}

			// Holds back per-item change events while the list is cleared and refilled from the
			// folder.
			scriptNamesList.SuspendNotifications();
			this.scriptNamesList.Clear();
			Scripting.GetClassesFromFolder(FolderName).ForEach(p => this.scriptNamesList.Add(p));
			scriptNamesList.ResumeNotifications();

			return scriptNamesList;
		}
	}

	public bool CanRemoveScript
	{
		get
		{
			if (string.IsNullOrWhiteSpace(PatternType.ScriptClass))
			{
				return false;
			}
			// Counts uses of the current script across all rule profiles and stops as soon as more
			// than one is found; for example, one use in each of two profiles gives 2 and returns
			// false.
			int cnt = 0;
			// collect usage from rule patterns
			foreach (RuleSettings r in ProfilesCollection.RuleProfiles)
			{
				cnt += r.Pattern.HasScriptCnt(PatternType.ScriptClass);
				if (cnt > 1)
				{
					return false;
				}
			}
			return true;
		}
	}

	public DelegateCommand NewScriptCommand
	{
		get
		{
			if (newScriptCommand == null)
			{
				newScriptCommand = new DelegateCommand(p =>
					{
						NewScript();
					},
					p =>
					{
						return MainSettings.IsAdvancedMode;
					});
			}

			return newScriptCommand;
		}
	}

	public DelegateCommand RenameScriptCommand
	{
		get
		{
			if (renameScriptCommand == null)
			{
				renameScriptCommand = new DelegateCommand(p =>
					{
						RenameScript();
					},
					p =>
					{
						return MainSettings.IsAdvancedMode
							&& !string.IsNullOrWhiteSpace(PatternType.ScriptClass);
					});
			}

			return renameScriptCommand;
		}
	}

	public DelegateCommand RemoveScriptCommand
	{
		get
		{
			if (removeScriptCommand == null)
			{
				removeScriptCommand = new DelegateCommand(p =>
					{
						RemoveScript();
					},
					p =>
					{
						return MainSettings.IsAdvancedMode && CanRemoveScript;
					});
			}

			return removeScriptCommand;
		}
	}
	public DelegateCommand EditScriptCommand
	{
		get
		{
			if (editScriptCommand == null)
			{
				editScriptCommand = new DelegateCommand(p =>
					{
						EditScript();
					},
				p =>
				{
					return MainSettings.IsAdvancedMode
						&& !string.IsNullOrWhiteSpace(PatternType.ScriptClass);
				});
			}

			return editScriptCommand;
		}
	}

	private void NewScript()
	{
		var vm = new ScriptNameDialogViewModel("Create new script", "");
		ScriptNameDialog d = new ScriptNameDialog() { Owner = Application.Current.Windows[0], DataContext = vm };

		d.ShowDialog();
		if (d.DialogResult.GetValueOrDefault())
		{
			// Creates the script under the entered name, announces the list so bound controls
			// reload it, then selects the new name by its index.
			Scripting.DocumentLoadNoReturn(vm.ScriptName, FolderName, DefaultName);
			// raise change of list
			this.OnPropertyChanged("ScriptNamesList");
			var l = ScriptNamesList.ToList();
			ScriptNameIndex = l.FindIndex(p => p.Equals(vm.ScriptName));
		}
	}

	private void RenameScript()
	{
		var vm = new ScriptNameDialogViewModel("Rename Script", this.PatternType.ScriptClass);
		ScriptNameDialog d = new ScriptNameDialog() { Owner = Application.Current.Windows[0], DataContext = vm };

		d.ShowDialog();

		// The dialog edits its own view model, so ScriptClass still holds the name from before the
		// dialog.
		string oldName = PatternType.ScriptClass;
		if (d.DialogResult.GetValueOrDefault())
		{
			Scripting.UpdateDocumentName(oldName, vm.ScriptName);
			// raise change of list
			var l = ScriptNamesList.ToList();
			// Assigning -1 first makes the selector re-read even when the renamed script keeps the
			// same index.
			ScriptNameIndex = -1;
			ScriptNameIndex = l.FindIndex(p => p.Equals(vm.ScriptName));

			// change the name of script also in all rule(s) patterns
			foreach (RuleSettings r in ProfilesCollection.RuleProfiles)
			{
				r.Pattern.ReplaceScript(oldName, vm.ScriptName);
			}
		}
	}

	private void RemoveScript()
	{
		// Deletes the script document, clears the class name, then resets the selection so
		// commands that need a class become disabled.
		Scripting.DocumentRemove(this.PatternType.ScriptClass);
		PatternType.ScriptClass = null;
		ScriptNameIndex = -1;
		EditScriptCommand.InvalidateCanExecute();
		RenameScriptCommand.InvalidateCanExecute();
		RemoveScriptCommand.InvalidateCanExecute();
	}
	private void EditScript()
	{
		var vm = new ScriptEditorDialogViewModel(PatternType.ScriptClass, FolderName, DefaultName);
		// The editor opens maximized and modal, owned by the application's first window, with its
		// save-as and test controls hidden.
		vm.SaveAsVisibility = Visibility.Hidden;
		vm.TestScriptVisibility = Visibility.Hidden;

		ScriptDialog d = new ScriptDialog()
		{
			DataContext = vm,
			Owner = Application.Current.Windows[0],
			WindowState = WindowState.Maximized
		};

		d.ShowDialog();
	}
}
