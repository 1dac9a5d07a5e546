/*
 * Backs the name prompt used by save-as: it holds the object being copied and the list of existing
 * settings, and lets a new name be confirmed only when it is valid. The typed text is trimmed and
 * must be non-blank and case-insensitively unique in the list. For script objects it must also be
 * a valid script class name that doesn't exist yet. On confirmation the object is renamed in place
 * and the window closes with DialogResult true, so the caller can then persist it.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommonUI;
using CEScripting;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.NavigationView;
using Telerik.Windows.Data;

namespace SolveRia
{
    public class SettingsSaveAsDialogViewModel : ViewModelBase
    {
        public SettingsSaveAsDialogViewModel(ISettingsObject settings, IList settingsList)
        {
            this.settings = settings;
            this.settingsList = settingsList;
            // The prompt starts with the current name, which always matches an entry, so saving is
            // disabled until the name is changed.
            SaveAsText = settings.Name;
        }

        ISettingsObject settings;
        string saveAsText;
        IList settingsList;

        /// <summary>
        /// Trims the input and raises a notification for CanSave, so the save button state follows
        /// each edit.
        /// </summary>
        public string SaveAsText
        {
            get
            {
                return saveAsText;
            }
            set
            {
                saveAsText = value?.Trim();
                OnPropertyChanged("SaveAsText");
                OnPropertyChanged("CanSave");
            }
        }


        public bool CanSave
        {
            get
            {
                return IsSaveAsNameValid();
            }
        }


        /// <summary>
        /// Save as profile.
        /// </summary>
        private DelegateCommand saveAsProfileCommand;
        public DelegateCommand SaveAsProfileCommand
        {
            get
            {
                if (saveAsProfileCommand == null)
                {
                    saveAsProfileCommand = new DelegateCommand(p =>
                    {
                        SaveAsProfile((RadWindow)p);
                    }, p =>
                    {
                        return IsSaveAsNameValid();
                    });
                }
                return saveAsProfileCommand;
            }
        }


        /// <summary>
        /// Save as profile.
        /// </summary>
        protected void SaveAsProfile(RadWindow w)
        {
            if (IsSaveAsNameValid())
            {
                foreach (object o in settingsList)
                {
                    if ((o as ISettingsObject).Name.ToLower().Equals(SaveAsText.ToLower().Trim()))
                    {
                        return;
                    }
                }
                string oldName = settings.Name;
                if (settings is IScriptObject)
                {
                    (settings as IScriptObject).NameNoScriptUpdate = SaveAsText;
                } else
                {
                    settings.Name = SaveAsText;
                }
                MessageHandler.SendMessage(string.Format(Properties.Resources.Message_SaveAsProfile, oldName, settings.Name));
                w.DialogResult = true;
                w.Close();                
            }
            else
            {
                MessageHandler.SendPopupError(Properties.Resources.Message_ProfileName_Title,string.Format(Properties.Resources.Message_Error_ProfileNameInvalid, settings.Name));             
            }
        }

        /// <summary>
        /// Example: if the list holds "Invoice", typing " invoice " trims to "invoice", which
        /// matches once both are lower-cased, so the name is rejected. For script objects the
        /// script class name checks are applied after the list check.
        /// </summary>
        private bool IsSaveAsNameValid()
        {
            if (!string.IsNullOrWhiteSpace(saveAsText))
            {                
                foreach (Object o in settingsList)
                {
                    if ((o as ISettingsObject).Name.ToLower().Equals(SaveAsText.ToLower().Trim()))
                    {
                        return false;
                    }
                }
                if (settings is IScriptObject)
                {
                    if (Scripting.ClassNameExists(saveAsText) || !Scripting.IsValidClassName(SaveAsText))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

    }
}
