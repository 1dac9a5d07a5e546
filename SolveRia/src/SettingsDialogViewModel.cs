/*
 * Lets the user edit one settings object (a locator, dataset, validation rule, field formatter,
 * project, import profile, dictionary or script) in a dialog and save it in place or under a new
 * name. The constructor snapshots the object's XML so that CheckSettingsChanged can later spot
 * unsaved edits and offer to save them. Save and SaveAs work out the object's kind by type checks
 * and pass it to the matching settings collection, with a flag that tells the collection whether
 * this is a save-as. Both set IsSaveChecked, which stops any further unsaved-changes prompt, and
 * close the owning RadWindow when one is passed.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommonUI;
using CEImport;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.NavigationView;
using Telerik.Windows.Data;
using CEActMailNotification;
using CEActRouting;
using CEActArchive;
using System.Xml;
using CEScripting;
using CEActScripting;
using CEActValidation;
using CECommon.Structures;
using CEActZoneSelection;
using CEActDocReview;
using System.Windows;
using CEActFileConverter;

namespace SolveRia
{
    public class SettingsDialogViewModel : ViewModelBase
    {
        /// <summary>
        /// Stores the edited and source view models, the type name shown in the title and the list
        /// of sibling settings used for name checks. It also takes an XML snapshot of the current
        /// settings as the baseline for CheckSettingsChanged.
        /// </summary>
        public SettingsDialogViewModel(ISettingsObjectViewModel settingsVm, ISettingsObjectViewModel orgSettingsVm, string profileTypeName, IList items)
        {            
            SettingsVm = settingsVm;            
            OrgSettingsVm = orgSettingsVm;
            this.SettingsXml = settingsVm.SettingsObject.SaveToXml(new XmlDocument()).OuterXml;
            locatorTypeName = profileTypeName;
            this.items = items;
            ScrollBarVisibility = ScrollBarVisibility.Auto;
        }
        /// <summary>
        /// Adds a callback that SaveAs runs only after a save-as has been confirmed and persisted.
        /// It then takes a fresh snapshot of the XML baseline.
        /// </summary>
        public SettingsDialogViewModel(ISettingsObjectViewModel settingsVm, ISettingsObjectViewModel orgSettingsVm, string profileTypeName, IList items, Action saveAsAction) : this(settingsVm, orgSettingsVm, profileTypeName, items)
        {
            this.saveAsAction = saveAsAction;
            this.SettingsXml = settingsVm.SettingsObject.SaveToXml(new XmlDocument()).OuterXml;
            ScrollBarVisibility = ScrollBarVisibility.Auto;
        }

        public ScrollBarVisibility ScrollBarVisibility { get; set; }

        /// <summary>
        /// Turns horizontal scrolling off for the selection-list, selection-list-model and ONNX
        /// classifier locator editors and leaves it on Auto for every other kind.
        /// </summary>
        public ScrollBarVisibility HorizontalScrollBarMode
        {
            get {
                return settingsVm is SelectionListLocatorViewModel || settingsVm is SelectionListModelLocatorViewModel || settingsVm is OnnxClassifierLocatorViewModel ? ScrollBarVisibility.Disabled : ScrollBarVisibility.Auto;            
            }
        }

        /// <summary>
        /// Builds the title from the last dot-separated part of the type name, split into words,
        /// followed by the object's name. For example, "RegexLocator" gets a space between 'x' and
        /// 'L' and "OCRLocator" gets one between 'R' and 'L', giving titles such as "Regex Locator:
        /// name". The third alternative also puts a space between a letter and a following digit or
        /// symbol. Doubled spaces are collapsed afterwards.
        /// </summary>
        public string DialogName
        {
            get {
                if (settingsVm == null)
                    return "";
                string[] names = locatorTypeName.Split('.');
                string name = names.Length == 0 ? locatorTypeName : names[names.Length - 1];
                Regex r = new Regex(@"(?<=[A-Z])(?=[A-Z][a-z]) | (?<=[^A-Z])(?=[A-Z]) | (?<=[A-Za-z])(?=[^A-Za-z])", RegexOptions.IgnorePatternWhitespace);
                return r.Replace(name, " ").Replace("  ", " ") + ": " + settingsVm.SettingsObject.Name;
            }
        }

        string SettingsXml { get; set; } = null;

        public bool IsSaveChecked { get; set; } = false;

        /// <summary>
        /// Meant to run when the dialog closes without an explicit save. It compares the
        /// constructor's XML snapshot with the current XML and, if they differ and the user
        /// confirms, saves without a window. A default import profile can't be overwritten, so it
        /// is routed through SaveAs and the user picks a new name. Once Save or SaveAs has set
        /// IsSaveChecked, no prompt is shown.
        /// </summary>
        internal void CheckSettingsChanged()
        {

             if (IsSaveChecked == false)
            {
                if (!this.SettingsXml.Equals(settingsVm.SettingsObject.SaveToXml(new XmlDocument()).OuterXml))
                {
                    bool result =  MessageHandler.SendConfirm(Properties.Resources.Message_SettingsChanged, Properties.Resources.Message_SaveChanges);
                    if (result)
                    {
                        if (SettingsVm.SettingsObject is SettingsProfile)
                        {
                            bool IsDefault = (SettingsVm.SettingsObject as SettingsProfile).IsDefault;
                            if (IsDefault)
                            {
                                this.SaveAs(null);
                            } else
                            {
                                this.Save(null);
                            }
                        } else  
                        {
                            this.Save(null);
                        }
                    }
                }
            }             
        }

        /// <summary>
        /// Setting this raises change notifications for DialogName and HorizontalScrollBarMode as
        /// well, because both are derived from the settings view model.
        /// </summary>
        public ISettingsObjectViewModel SettingsVm
        {
            get
            {
                return settingsVm;
            }
            set
            {
                settingsVm = value;
                OnPropertyChanged("SettingsVm");
                OnPropertyChanged("DialogName");
                OnPropertyChanged("HorizontalScrollBarMode");
            }
        }

        /// <summary>
        /// If settings of source profile were edited in dialog, it is stored here
        /// </summary>
        public ISettingsObjectViewModel OrgSettingsVm
        {
            get;
            set;
        }

        /// <summary>
        /// Editing the default import profile is allowed, but overwriting it is not; only SaveAs
        /// can store those changes.
        /// </summary>
        public bool CanSave
        {
            get
            {
                bool canSave = true;
                if (SettingsVm is SettingsProfileViewModel && ((SettingsVm as SettingsProfileViewModel).SelectedProfile.IsDefault))
                    canSave = false;
                return canSave;
            }
        }

        /// <summary>
        /// Save profile.
        /// </summary>
        private DelegateCommand saveCommand;
        /// <summary>
        /// Created on first access. The command parameter must be the dialog's RadWindow, which
        /// Save closes.
        /// </summary>
        public DelegateCommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    saveCommand = new DelegateCommand(p =>
                    {
                        Save((RadWindow)p);
                    }, p =>
                    {
                        return CanSave;
                    });
                }
                return saveCommand;
            }
        }


        /// <summary>
        /// Save as profile.
        /// </summary>
        private DelegateCommand saveAsCommand;
        /// <summary>
        /// Always enabled. Whether a save-as may actually go ahead is decided inside SaveAs.
        /// </summary>
        public DelegateCommand SaveAsCommand
        {
            get
            {
                if (saveAsCommand == null)
                {
                    saveAsCommand = new DelegateCommand(p =>
                    {
                        SaveAs((RadWindow)p);
                    }, p =>
                    {
                        return true;
                    });
                }
                return saveAsCommand;
            }
        }


        string locatorTypeName;
        private ISettingsObjectViewModel settingsVm;
        IList items;
        Action saveAsAction;

        /// <summary>
        /// Save profile.
        /// </summary>
        protected void Save(RadWindow w)
        {

            if (SettingsVm is BaseLocatorViewModel)
            {
                VeltaRio.Settings.LocatorsCollection.SaveSettings(this.SettingsVm.SettingsObject, false, this.items);
            }
            if (SettingsVm is BaseDatasetViewModel)
            {
                VeltaRio.Settings.DatabasesCollection.SaveSettings(this.SettingsVm.SettingsObject, false, this.items);
            }
            if (SettingsVm is ValidationRuleBaseViewModel)
            {
                CEActValidation.Settings.ValidationRulesCollection.SaveSettings(this.SettingsVm.SettingsObject, false, this.items);
            }
            if (SettingsVm is FieldFormatterBaseViewModel)
            {
                CEActValidation.Settings.FieldFormattersCollection.SaveSettings(this.SettingsVm.SettingsObject, false, this.items);
            }
            if (SettingsVm is ProjectBaseViewModel)
            {
                CEActRouting.Settings.ProjectsCollection.SaveSettings(this.SettingsVm.SettingsObject, false, this.items);
            }
            if (SettingsVm is SettingsProfileViewModel)
            {
                CEImport.Settings.ProfilesCollection.SaveSettings(this.SettingsVm.SettingsObject, false, this.items);
            }
            if (SettingsVm is DictionaryViewModel)
            {
                (this.SettingsVm as DictionaryViewModel).Dictionary.DictionaryDataList?.Clear();
                (this.SettingsVm as DictionaryViewModel).Dictionary.DictionaryDataList = null;
            }
            if (SettingsVm is IScriptViewModel)
            {
                (this.SettingsVm as IScriptViewModel).OnSaveAction();
            }
            MessageHandler.SendMessage(string.Format(Properties.Resources.Message_SaveProfile, SettingsVm.SettingsObject.Name));
            this.IsSaveChecked = true;
            if (w != null)
            {
                w.DialogResult = true;
                w.Close();
            }            
        }

        /// <summary>
        /// Save as profile.
        /// </summary>
        protected void SaveAs(RadWindow w)
        {
            // Save-as is permitted in advanced mode or for any non-script view model. Otherwise it
            // is permitted only for extraction, validation, zone-selection or doc-review settings
            // whose current name is not already a script class name. Any other case shows an error
            // popup.
            if (MainSettings.IsAdvancedMode || !(SettingsVm is IScriptViewModel) || (!Scripting.ClassNameExists(SettingsVm.SettingsObject.Name) && (SettingsVm is ExtractionSettingsViewModel || SettingsVm is ValidationSettingsViewModel || SettingsVm is ZoneSelectionSettingsViewModel || settingsVm is DocReviewSettingsViewModel)))
            {
                // Captured before the dialog opens because the save-as dialog renames the settings
                // object itself. The old name is needed for the script hook and the message.
                string oldName = SettingsVm.SettingsObject.Name;

                SettingsSaveAsDialogViewModel vm = new SettingsSaveAsDialogViewModel(SettingsVm.SettingsObject, items);
                SettingsSaveAsDialog dialog = new SettingsSaveAsDialog() { Owner = w, DataContext = vm };
                dialog.ShowDialog();
                // Persisting happens only if the name dialog reports success. The same type
                // dispatch as in Save is used, but with true so that each collection treats the
                // object as a new entry.
                if (dialog.DialogResult.GetValueOrDefault())
                {
                    if (SettingsVm is BaseLocatorViewModel)
                    {
                        VeltaRio.Settings.LocatorsCollection.SaveSettings(this.SettingsVm.SettingsObject, true, this.items);
                    }
                    if (SettingsVm is BaseDatasetViewModel)
                    {
                        VeltaRio.Settings.DatabasesCollection.SaveSettings(this.SettingsVm.SettingsObject, true, this.items);
                    }
                    if (SettingsVm is ValidationRuleBaseViewModel)
                    {
                        CEActValidation.Settings.ValidationRulesCollection.SaveSettings(this.SettingsVm.SettingsObject, true, this.items);
                    }
                    if (SettingsVm is FieldFormatterBaseViewModel)
                    {
                        CEActValidation.Settings.FieldFormattersCollection.SaveSettings(this.SettingsVm.SettingsObject, true, this.items);
                    }
                    if (SettingsVm is ProjectBaseViewModel)
                    {
                        CEActRouting.Settings.ProjectsCollection.SaveSettings(this.SettingsVm.SettingsObject, true, this.items);
                    }
                    if (SettingsVm is SettingsProfileViewModel)
                    {
                        CEImport.Settings.ProfilesCollection.SaveSettings(this.SettingsVm.SettingsObject, true, this.items);
                    }
                    if (SettingsVm is DictionaryViewModel)
                    {
                        (this.SettingsVm as DictionaryViewModel).Dictionary.DictionaryDataList?.Clear();
                        (this.SettingsVm as DictionaryViewModel).Dictionary.DictionaryDataList = null;
                    }
                    if (SettingsVm is IScriptViewModel)
                    {
                        (this.SettingsVm as IScriptViewModel).OnSaveAsAction(oldName);
                    }
                    this.IsSaveChecked = true;
                    MessageHandler.SendMessage(string.Format(Properties.Resources.Message_SaveAsProfile, oldName, SettingsVm.SettingsObject.Name));
                    if (w != null)
                    {
                        w.DialogResult = true;
                        w.Close();
                    }
                    // Runs last, after the object is persisted and the window is closed.
                    saveAsAction?.Invoke();
                }
            } else
            { 
                MessageHandler.SendPopupError("Save as not allowed", "Saving components containing scripting can only be saved in Advanced mode");              
            }            
        }

        /// <summary>
        /// Also disposes the edited view model when it implements IDisposable. Nothing is released
        /// when disposing is false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
                if (SettingsVm is IDisposable)
                {
                    ((IDisposable)SettingsVm).Dispose();
                }
            }
        }

    }
}
