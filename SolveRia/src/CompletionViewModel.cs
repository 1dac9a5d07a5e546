/*
 * Backs the completion settings page of a profile: the finalize logic for mail and for files, the
 * mark-as-read flag and a target mail folder. Visibility properties derive from the mail finalize
 * logic and the custom-folder flag. Setters raise notices for every dependent property, so the
 * view switches between a free-text folder and a fixed folder list. The folder list is built once,
 * from the account found above this node in the tree.
 */
using CECommon;
using CECommon.Structures;
using CECommonUI;
using CEActFileConverter;
using CEActFileConverter.Settings;
using CEActMailNotification;
using CEImport;
using CEImport.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


namespace SolveRia
{
    public class CompletionViewModel : SettingsProfileViewModel
    {
        #region Members
        private bool isError;
        private CECommon.Settings.SettingsProfile selectedProfile;
        private List<string> mailFoldersList;
        #endregion

        #region Constructors
        public CompletionViewModel(CECommon.Settings.SettingsProfile selectedProfile, TreeViewItemViewModel parent, bool isError = false) : base(selectedProfile, parent)
        {
            this.isError = isError;
        }
        #endregion

        #region Properties
        public CompletionSettings Settings
        {
            get
            {
                // The cast throws if the selected profile is not CompletionSettings.
                return (CompletionSettings)SelectedProfile;
            }
            set
            {
                SelectedProfile = value;
            }
        }

        public string MailFolderTargetPath
        {
            get
            {
                // In custom mode the stored text is returned as is. Otherwise the stored path is
                // returned only when it is in MailFoldersList (exact, case-sensitive match), else
                // null. A fixed-list selector therefore shows no selection for a path the list
                // does not offer.
                if (IsMailFolderCustom)
                {
                    return Settings.MailFolderTargetPath;
                }
                else if (MailFoldersList.Any(p => p.Equals(Settings.MailFolderTargetPath)))
                {
                    return MailFoldersList.First(p => p.Equals(Settings.MailFolderTargetPath));
                }
                else
                {
                    return null;
                }
            }
            set
            {
                Settings.MailFolderTargetPath = value;
                OnPropertyChanged(nameof(MailFolderTargetPath));
            }
        }

        public bool IsMailFolderCustom
        {
            get
            {
                return Settings.IsMailFolderCustom;
            }
            set
            {
                // Switching custom mode also changes what MailFolderTargetPath returns and which
                // folder editor is shown, hence the extra notices.
                Settings.IsMailFolderCustom = value;
                OnPropertyChanged(nameof(IsMailFolderCustom));
                OnPropertyChanged(nameof(MailFolderTargetPath));
                OnPropertyChanged(nameof(MailFolderCustomVisibility));
                OnPropertyChanged(nameof(MailFolderFixedVisibility));
            }
        }

        public Visibility MailFolderCustomVisibility
        {
            get
            {
                // Shown only when custom mode is on and the mail finalize logic is User; for
                // example, custom mode on with any other logic gives Collapsed.
                if (!IsMailFolderCustom || FinalizeLogicMail != FinalizeLogic.User)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        public Visibility MailFolderFixedVisibility
        {
            get
            {
                // The mirror of MailFolderCustomVisibility: shown only when custom mode is off and
                // the logic is User, so at most one of the two editors is visible.
                if (IsMailFolderCustom || FinalizeLogicMail != FinalizeLogic.User)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        public List<string> MailFoldersList
        {
            get
            {
                // Built on first read and cached in the field, so later reads return the same
                // list.
                if (mailFoldersList == null)
                {
                    mailFoldersList = new List<string>();
                    TreeViewItemViewModel p = Parent;
                    // Climbs until an AccountPropertiesViewModel is found or the top of the tree
                    // is reached, where Parent is null.
                    while (p?.Parent != null && p is not AccountPropertiesViewModel)
                    {
                        p = p.Parent;
                    }

                    BaseAccountSettings acc = null;
                    if (p is AccountPropertiesViewModel)
                    {
                        // The account stays null when no such ancestor exists or it has no account
                        // type view model.
                        acc = (p as AccountPropertiesViewModel).AccountTypeVm?.Account;
                    }

                    if (acc != null)
                    {
                        // All of the account's folders are added first, then each stored folder
                        // whose key is not yet present, compared ignoring case. For example, a
                        // stored "inbox" is skipped when "Inbox" is already listed.
                        foreach (var f in acc.AllMailFolders)
                        {
                            mailFoldersList.Add(f);
                        }

                        foreach (var f in acc.GetStoredMailFolders(acc, true))
                        {
                            if (!mailFoldersList.Any(p => p.Equals(f.Key, StringComparison.OrdinalIgnoreCase)))
                            {
                                mailFoldersList.Add(f.Key);
                            }
                        }
                    }
                    else if(Settings.MailFolderTargetPath != null && !mailFoldersList.Contains(Settings.MailFolderTargetPath))
                    {
                        mailFoldersList.Add(Settings.MailFolderTargetPath);
                    }

                    // The default folder is put first when it is missing; this check is
                    // case-sensitive.
                    if (!mailFoldersList.Contains(MailFolder.DefaultFolder))
                    {
                        mailFoldersList.Insert(0, MailFolder.DefaultFolder);
                    }
                }
                return mailFoldersList;
            }
        }

        public bool SetAsRead
        {
            get
            {
                return Settings.SetAsRead;
            }
            set
            {
                Settings.SetAsRead = value;
                OnPropertyChanged(nameof(SetAsRead));
            }
        }

        public FinalizeLogic FinalizeLogicMail
        {
            get
            {
                return Settings.FinalizeLogicMail;
            }
            set
            {
                // Only a real change is stored; the notices cover the three visibility properties
                // that read the mail logic.
                if (Settings.FinalizeLogicMail != value)
                {
                    Settings.FinalizeLogicMail = value;
                    OnPropertyChanged(nameof(FinalizeLogicMail));
                    OnPropertyChanged(nameof(MailFolderVisibility));
                    OnPropertyChanged(nameof(MailFolderCustomVisibility));
                    OnPropertyChanged(nameof(MailFolderFixedVisibility));
                }
            }
        }

        public FinalizeLogic FinalizeLogicFile
        {
            get
            {
                return Settings.FinalizeLogicFile;
            }
            set
            {
                if (Settings.FinalizeLogicFile != value)
                {
                    Settings.FinalizeLogicFile = value;
                    OnPropertyChanged(nameof(FinalizeLogicFile));
                    OnPropertyChanged(nameof(MailFolderVisibility));
                    OnPropertyChanged(nameof(MailFolderCustomVisibility));
                    OnPropertyChanged(nameof(MailFolderFixedVisibility));
                }
            }
        }

        public IEnumerable<KeyValuePair<string, string>> FinalizeLogicListMail
        {
            get
            {
                // Asks the helper for the FinalizeLogic pairs, passing an empty value list.
                return CECommon.EnumHelper.GetAllValuesAndDescriptions<CECommon.FinalizeLogic>(new List<Enum>());
            }
        }

        public IEnumerable<KeyValuePair<string, string>> FinalizeLogicListFile
        {
            get
            {
                // Same helper, with User, WatchdirSubfolder and WatchdirSameFolder passed in, so
                // the file choices can differ from the mail choices.
                return CECommon.EnumHelper.GetAllValuesAndDescriptions<CECommon.FinalizeLogic>(
                    new List<Enum> { CECommon.FinalizeLogic.User, CECommon.FinalizeLogic.WatchdirSubfolder, CECommon.FinalizeLogic.WatchdirSameFolder });

            }
        }

        /// <summary>
        /// Virtual so derived pages can change when the folder section shows; here it shows only
        /// for the User mail logic.
        /// </summary>
        public virtual Visibility MailFolderVisibility
        {
            get
            {
                if (FinalizeLogicMail != CECommon.FinalizeLogic.User)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }
        #endregion

        #region Methods
        public override void ComposeContextMenu()
        {
            base.ComposeContextMenuFields(false, false, false, true);
        }
        #endregion
    }
}
