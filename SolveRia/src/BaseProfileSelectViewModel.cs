/*
 * Binds one workflow activity to a saved settings profile and runs the select, edit, save, save-as
 * and cancel cycle for it in a tree view. The selected profile is resolved on every read from the
 * activity container's settings id against the shared profile list, and choosing a profile writes
 * that id back. A settings view model of the runtime type given at construction is built for the
 * selected profile through Activator, with an extra true or false argument for error and imported
 * profile kinds. Editing works on a copy of the profile, either inline or in a modal dialog, and
 * only a save passes it to ProfilesCollection; cancelling rebuilds the view model from the stored
 * profile.
 */
using CEActMailNotification.Settings;
using CEActScripting.Settings;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using CECommonUI;
using CEImport.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using _Window = System.Windows.Window;
using ActivityContainerType = CECommon.ActivityTypes;

namespace SolveRia
{
    public class BaseProfileSelectViewModel : TreeViewItemViewModel, IProfileSelectViewModel
    {
        #region Fields
        /// <summary>
        /// Shared profile list used by every lookup, save and the first-profile fallback;
        /// SettingsProfiles hands out copies of it.
        /// </summary>
        protected List<SettingsProfile> settingsProfiles;
        /// <summary>
        /// Cache of the last resolved profile. The SelectedProfile getter overwrites it on each
        /// read, and callers set it to null before assigning SelectedProfile so the setter's change
        /// check passes.
        /// </summary>
        protected SettingsProfile selectedProfile;
        private SettingsProfileViewModel profileViewModel;
        /// <summary>
        /// True while choosing a profile, false while editing one; IsProfileEditing,
        /// IsProfileSaveVisible and IsProfileDetailVisible are derived from it.
        /// </summary>
        private Boolean isProfileSelecting;
        private Boolean isProfileDefaultVisible;
        private String saveAsText;
        private Int32 selectedProfileIndex;
        private Boolean isProfileEditEnabled = true;

        protected internal Object parentObject;
        /// <summary>
        /// Runtime type of the settings view model to create; it needs a public constructor taking
        /// the profile, this object and, for error or imported kinds, one Boolean.
        /// </summary>
        protected Type viewModelType;
        #endregion

        #region Constructor
        public BaseProfileSelectViewModel(String name,
                                          IActivityContainer activityContainer,
                                          List<SettingsProfile> settingsProfiles,
                                          Type viewModelType,
                                          Object parentObject,
                                          TreeViewItemViewModel parent)
            : base(parent, false, name)
        {
            // Starts in selecting mode, not editing.
            this.isProfileSelecting = true;
            // The as cast leaves ActivityContainer null when the given container is not an
            // ActivityContainer instance.
            this.ActivityContainer = activityContainer as ActivityContainer;
            this.settingsProfiles = settingsProfiles;
            this.IsEditable = true;

            this.viewModelType = viewModelType;
            this.parentObject = parentObject;
            this.IsProfileDefaultVisible = true;

            // For a workflow view model no profile view model is built up front; other types get
            // one at once, which resolves the container's settings id and falls back to the first
            // profile when that id is empty.
            if (viewModelType != typeof(WorkflowViewModel))
                LoadProfileSelectedViewModel();
        }
        #endregion

        #region Properties
        public String ProfileName
        {
            get { return SelectedProfile.Name; }
        }
        public override String Name
        {
            get { return ActivityContainer.Name; }
            // Renames only when the new name differs ignoring case, and only if no activity in the
            // parent workflow already has it ignoring case; renaming Export to export does
            // nothing, and a clash reports an error instead. The parent must be a
            // WorkflowViewModel for the lookup.
            set
            {
                if (ActivityContainer != null && !ActivityContainer.Name.Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    if (!(Parent as WorkflowViewModel).Workflow.Activities.Any(p => p.Name.Equals(value, StringComparison.OrdinalIgnoreCase)))
                    {
                        ActivityContainer.Name = value;
                        OnPropertyChanged("Name");
                    }
                    else
                        MessageHandler.SendError("An activity with this name already exists in this workflow");
                }
            }
        }
        /// <summary>
        /// Default profiles count as inactive, as do email notification profiles whose Enabled flag
        /// is off; every other profile is active. Reads the cached field, so it reflects the
        /// profile last resolved through SelectedProfile.
        /// </summary>
        public Boolean IsActiveInTree
        {
            get
            {
                if (!selectedProfile.IsDefault)
                {
                    if (selectedProfile is EmailNotificationSettings && !((EmailNotificationSettings)selectedProfile).Enabled)
                        return false;
                    else
                        return true;
                }
                else
                    return false;
            }
        }
        /// <summary>
        /// Dims the tree icon to 0.4 for inactive activities and shows it at full opacity
        /// otherwise.
        /// </summary>
        public Single TreeIconOpacity
        {
            get
            {
                if (IsActiveInTree)
                    return 1;
                else
                    return 0.4f;
            }
        }
        public IActivityContainer ActivityContainer { get; set; }
        public Boolean IsProfileEditing
        {
            get { return !isProfileSelecting; }
        }
        public Boolean IsProfileSelecting
        {
            get { return isProfileSelecting; }
            // Also raises the three properties derived from this flag, so bound controls switch
            // between the select and edit layouts together.
            set {
                if (isProfileSelecting != value)
                {
                    isProfileSelecting = value;
                    OnPropertyChanged("IsProfileSelecting");
                    OnPropertyChanged("IsProfileSaveVisible");
                    OnPropertyChanged("IsProfileEditing");
                    OnPropertyChanged("IsProfileDetailVisible");
                }
            }
        }
        public Visibility IsProfileSaveVisible
        {
            get
            {
                if (isProfileSelecting)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
        }
        public Boolean IsProfileEditEnabled
        {
            get { return isProfileEditEnabled; }
            set
            {
                isProfileEditEnabled = value;
                OnPropertyChanged("IsProfileEditEnabled");
            }
        }
        public Boolean IsProfileDefaultVisible
        {
            get { return isProfileDefaultVisible; }
            set
            {
                isProfileDefaultVisible = value;
                OnPropertyChanged("IsProfileDefaultVisible");
            }
        }
        /// <summary>
        /// Details show whenever the inline panel is allowed or a profile is being edited, so kinds
        /// that hide the panel while selecting still show it while editing.
        /// </summary>
        public Visibility IsProfileDetailVisible
        {
            get
            {
                if (IsProfileDefaultVisible || IsProfileEditing)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Returns a fresh copy on each read, so raising SettingsProfiles after a save gives
        /// bindings a new list, and changes to the returned list do not reach the stored one.
        /// </summary>
        public List<SettingsProfile> SettingsProfiles
        {
            get { return settingsProfiles.ToList(); }
        }
        /// <summary>
        /// Workflow profiles fill the space while others scroll; this property and the next are
        /// always opposite.
        /// </summary>
        public Visibility ProfileFillVisibility
        {
            get { return SelectedProfile is Workflow ? Visibility.Visible : Visibility.Collapsed; }
        }
        public Visibility ProfileScrollVisibility
        {
            get { return SelectedProfile is Workflow ? Visibility.Collapsed : Visibility.Visible; }
        }
        /// <summary>
        /// Plain storage with no change notification.
        /// </summary>
        public Int32 SelectedProfileIndex
        {
            get { return selectedProfileIndex; }
            set { selectedProfileIndex = value; }
        }
        public SettingsProfile SelectedProfile
        {
            // Re-resolves the profile from the container's settings id on every read, so the
            // result follows the container even when the id was changed elsewhere.
            get
            {
                selectedProfile = ProfilesCollection.LoadSettings(GetProfileFromParent(), settingsProfiles);
                return selectedProfile;
            }
            set
            {
                // Null and an unchanged profile are ignored. Otherwise the id is written to the
                // container so later reads resolve the same profile, the tree state is refreshed,
                // the view model is rebuilt and Save is re-checked, since Save depends on
                // IsDefault.
                if (value != null && selectedProfile != value)
                {
                    selectedProfile = value;
                    ActivityContainer.ActivitySettingsId = value.Id;
                    OnPropertyChanged("SelectedProfile");
                    OnPropertyChanged("IsActiveInTree");
                    OnPropertyChanged("TreeIconOpacity");
                    LoadProfileSelectedViewModel();
                    SaveProfileCommand.InvalidateCanExecute();
                }
            }
        }
        public SettingsProfileViewModel ProfileViewModel
        {
            get { return profileViewModel; }
            // Also raises SelectedProfile so bindings on it re-read after the view model is
            // swapped.
            set
            {
                profileViewModel = value;
                OnPropertyChanged("ProfileViewModel");
                OnPropertyChanged("SelectedProfile");
            }
        }
        public String SaveAsText
        {
            get { return saveAsText; }
            // Re-evaluates whether Save As can run whenever the typed name changes.
            set
            {
                saveAsText = value;
                SaveAsProfileCommand.InvalidateCanExecute();
                OnPropertyChanged("SaveAsText");
            }
        }
        #endregion
        #region Commands

        /// <summary>
        /// The commands below are created on first access and reused afterwards.
        /// </summary>
        private Telerik.Windows.Controls.DelegateCommand? editProfileCommand;
        public Telerik.Windows.Controls.DelegateCommand EditProfileCommand
        {
            get
            {
                if (editProfileCommand == null)
                    editProfileCommand = new Telerik.Windows.Controls.DelegateCommand((object p) => { EditProfile(false); },
                                                                                           (object p) => { return true; });

                return editProfileCommand;
            }
        }
        
        private Telerik.Windows.Controls.DelegateCommand? saveProfileCommand;
        public Telerik.Windows.Controls.DelegateCommand SaveProfileCommand
        {
            get
            {
                // Default profiles cannot be overwritten, only saved under a new name.
                if (saveProfileCommand == null)
                    saveProfileCommand = new Telerik.Windows.Controls.DelegateCommand((object p) => { SaveProfile(); },
                                                                                           (object p) => { return SelectedProfile != null && !SelectedProfile.IsDefault; });

                return saveProfileCommand;
            }
        }
        private Telerik.Windows.Controls.DelegateCommand? saveAsProfileCommand;
        public Telerik.Windows.Controls.DelegateCommand SaveAsProfileCommand
        {
            get
            {
                if (saveAsProfileCommand == null)
                    saveAsProfileCommand = new Telerik.Windows.Controls.DelegateCommand((object p) => { SaveAsProfile(); },
                                                                                           (object p) => {
                                                                                               // Outside advanced mode, a script-based view model
                                                                                               // may be saved under a new name only when it is one
                                                                                               // of the four listed kinds and no script class with
                                                                                               // the profile's name exists yet; any other script
                                                                                               // kind gets false here. All other view models can
                                                                                               // always be saved as.
                                                                                               if (!MainSettings.IsAdvancedMode && profileViewModel is IScriptViewModel)
                                                                                               {
                                                                                                   return (profileViewModel is ExtractionSettingsViewModel && !CEScripting.Scripting.ClassNameExists(profileViewModel.ProfileName)) ||
                                                                                                   (profileViewModel is ValidationSettingsViewModel && !CEScripting.Scripting.ClassNameExists(profileViewModel.ProfileName)) ||
                                                                                                   (profileViewModel is ZoneSelectionSettingsViewModel && !CEScripting.Scripting.ClassNameExists(profileViewModel.ProfileName)) ||
                                                                                                   (profileViewModel is DocReviewSettingsViewModel && !CEScripting.Scripting.ClassNameExists(profileViewModel.ProfileName));
                                                                                               }
                                                                                               return true; });

                return saveAsProfileCommand;
            }
        }
        private Telerik.Windows.Controls.DelegateCommand? cancelProfileCommand;
        public Telerik.Windows.Controls.DelegateCommand CancelProfileCommand
        {
            get
            {
                if (cancelProfileCommand == null)
                    cancelProfileCommand = new Telerik.Windows.Controls.DelegateCommand((object p) => { CancelProfile(); },
                                                                                           (object p) => { return true; });

                return cancelProfileCommand;
            }
        }
        #endregion
        #region Actions
        /// <summary>
        /// The parameter shadows the field; the edit command passes false, which switches to
        /// editing mode when the edit happens inline.
        /// </summary>
        protected async void EditProfile(Boolean isProfileSelecting)
        {
            MessageHandler.SendMessage(String.Format(SolveRia.Properties.Resources.Message_EditProfile, SelectedProfile.Name));
            // When initialization reports failure nothing has changed yet, and editing is
            // abandoned.
            if(ProfileViewModel != null) 
                if (!await ProfileViewModel.Initialize())
                    return;

            // Edits go to a copy so the stored profile stays untouched until a save; the dirty
            // flag is cleared so only later changes count.
            SettingsProfile profileCopy = ProfilesCollection.LoadSettingsCopy(SelectedProfile.Id, settingsProfiles);
            IsProfileEditEnabled = false;
            List<Object> paramList = new List<object> { profileCopy, this };
            profileCopy.IsDirty = false;
            // The extra Boolean matches LoadProfileSelectedViewModel: true for error kinds, false
            // for imported or processed kinds, and the script's own IsError flag. A profile
            // matching none of these passes only two arguments, and both lists must stay in step
            // with the view model constructors.
            if (SelectedProfile is EmailNotificationSettingsErrorOriginator
                || SelectedProfile is EmailNotificationSettingsErrorForward
                || SelectedProfile is EmailNotificationSettingsErrorOther
                || SelectedProfile is CompletionErrorSettings)
                paramList.Add(true);
            if (SelectedProfile is CEActArchive.Settings.ArchiveSettingsError)
                paramList.Add(true);
            if (SelectedProfile is ScriptSettings)
                paramList.Add(((ScriptSettings)SelectedProfile).IsError);
            if (SelectedProfile is EmailNotificationSettingsImportedOriginator
                || SelectedProfile is EmailNotificationSettingsImportedForward
                || SelectedProfile is EmailNotificationSettingsImportedOther
                || SelectedProfile is CompletionProcessedSettings)
                paramList.Add(false);
            if (SelectedProfile is CEActArchive.Settings.ArchiveSettingsImported)
                paramList.Add(false);

            // Activator picks the constructor that matches the argument list, so a missing
            // overload fails at this call.
            ProfileViewModel = (SettingsProfileViewModel)Activator.CreateInstance(viewModelType, paramList.ToArray());

            // Kinds that show details in place, and plugin settings, are edited inline; the rest
            // are edited in a modal settings dialog.
            if (IsProfileDefaultVisible || SelectedProfile is CECommon.Interfaces.IActivityPluginSettings)
            {
                IsProfileSelecting = isProfileSelecting;
            }
            else
            {
                SettingsDialog dialog = new SettingsDialog();
                SettingsDialogViewModel vm = new SettingsDialogViewModel(ProfileViewModel, null, Name, settingsProfiles);
                dialog.DataContext = vm;
                dialog.PreviewClosed += Dialog_PreviewClosed;
                // The first application window owns the dialog, so the dialog stays in front of
                // it.
                dialog.Owner = System.Windows.Application.Current.Windows[0];
                dialog.ShowDialog();
                // After the dialog closes the list is refreshed, and the field is cleared so the
                // setter accepts the profile identified by the dialog's settings object, even if
                // it is the same instance as before.
                OnPropertyChanged("SettingsProfiles");
                selectedProfile = null;
                SelectedProfile = ProfilesCollection.LoadSettings(((CECommon.Interfaces.IGuidIdentified)vm.SettingsVm.SettingsObject).Id, settingsProfiles);
                IsProfileEditEnabled = true;
            }
        }

        /// <summary>
        /// Unsubscribes so the handler runs once per dialog, then brings the first application
        /// window back to the front.
        /// </summary>
        private void Dialog_PreviewClosed(object sender, Telerik.Windows.Controls.WindowPreviewClosedEventArgs e)
        {
            (sender as SettingsDialog).PreviewClosed -= Dialog_PreviewClosed;
            Application.Current.Windows[0].Activate();
        }

        protected void SaveProfile()
        {
            // Saves the edited copy with false here, where Save As passes true, then reloads by
            // the returned id; clearing the field first makes the setter run and rebuild the view
            // model from the stored profile.
            Guid id = ProfilesCollection.SaveSettings(ProfileViewModel.SelectedProfile, false, settingsProfiles);
            selectedProfile = null;
            SelectedProfile = ProfilesCollection.LoadSettings(id, settingsProfiles);
            IsProfileSelecting = true;
            MessageHandler.SendMessage(String.Format(SolveRia.Properties.Resources.Message_SaveProfile, SelectedProfile.Name));
            IsProfileEditEnabled = true;
        }
        protected void SaveAsProfile()
        {
            // Captured before the dialog, which works on the same profile object, so the message
            // and the script hook get the name from before saving.
            String oldProfileName = ProfileViewModel.SelectedProfile.Name;
            SettingsSaveAsDialogViewModel vm = new SettingsSaveAsDialogViewModel(ProfileViewModel.SelectedProfile, settingsProfiles);
            SettingsSaveAsDialog dialog = new SettingsSaveAsDialog();
            dialog.Owner = System.Windows.Application.Current.Windows[0];
            dialog.DataContext = vm;
            dialog.ShowDialog();

            // Closing or cancelling the dialog leaves the editor open and nothing saved.
            if (dialog.DialogResult == true)
            {
                Guid id = ProfilesCollection.SaveSettings(ProfileViewModel.SelectedProfile, true, settingsProfiles);
                OnPropertyChanged("SettingsProfiles");
                selectedProfile = null;
                SelectedProfile = ProfilesCollection.LoadSettings(id, settingsProfiles);
                // Script view models are then told the previous profile name.
                if(profileViewModel is IScriptViewModel)
                {
                    ((IScriptViewModel)profileViewModel).OnSaveAsAction(oldProfileName);
                }
                IsProfileSelecting = true;
                MessageHandler.SendMessage(String.Format(SolveRia.Properties.Resources.Message_SaveAsProfile, oldProfileName, SelectedProfile.Name));
                IsProfileEditEnabled = true;
            }
        }
        /// <summary>
        /// Discards edits by rebuilding the view model from the stored profile, since the edits
        /// lived only on the copy.
        /// </summary>
        private void CancelProfile()
        {
            IsProfileSelecting = true;
            IsProfileEditEnabled = true;
            LoadProfileSelectedViewModel();
            MessageHandler.SendMessage(String.Format(SolveRia.Properties.Resources.Message_CancelEditProfile, SelectedProfile.Name));
        }

        public void LoadProfileSelectedViewModel()
        {
            // Nothing is built when no profile resolves.
            if (SelectedProfile == null)
                return;

            // Uses the stored profile itself, not a copy, because this view model serves selecting
            // mode.
            List<Object> paramList = new List<object> { SelectedProfile, this };

            if (SelectedProfile is EmailNotificationSettingsErrorOriginator
                || SelectedProfile is EmailNotificationSettingsErrorForward
                || SelectedProfile is EmailNotificationSettingsErrorOther
                || SelectedProfile is CompletionErrorSettings)
                paramList.Add(true);

            if (SelectedProfile is CEActArchive.Settings.ArchiveSettingsError)
                paramList.Add(true);

            if(SelectedProfile is ScriptSettings)
                paramList.Add(((ScriptSettings)SelectedProfile).IsError);

            if (SelectedProfile is EmailNotificationSettingsImportedOriginator
                || SelectedProfile is EmailNotificationSettingsImportedForward
                || SelectedProfile is EmailNotificationSettingsImportedOther
                || SelectedProfile is CompletionProcessedSettings)
                paramList.Add(false);

            if (SelectedProfile is CEActArchive.Settings.ArchiveSettingsImported)
                paramList.Add(false);

            ProfileViewModel = (SettingsProfileViewModel)Activator.CreateInstance(viewModelType, paramList.ToArray());
            // Every rebuild returns to selecting mode.
            IsProfileSelecting = true;
            // These kinds hide their details while selecting, so EditProfile opens them in the
            // dialog instead of inline.
            if (ProfileViewModel is OutgoingMailSettingsViewModel
                || ProfileViewModel is BaseAuthenticationViewModel
                || ProfileViewModel is BaseCompressionSettingsViewModel
                || ProfileViewModel is OcrSettingsViewModel
                || ProfileViewModel is BarcodeSettingsViewModel
                || ProfileViewModel is IcrSettingsViewModel
                || ProfileViewModel is OmrSettingsViewModel
                || ProfileViewModel is ImageCleanupSettingsViewModel
                || ProfileViewModel is OcrZoneSettingsViewModel
                || ProfileViewModel is BarcodeZoneSettingsViewModel
                || ProfileViewModel is ImageCleanupAdvancedSettingsViewModel)
                IsProfileDefaultVisible = false;
            else
                IsProfileDefaultVisible = true;

            // Raised here because the IsProfileDefaultVisible setter does not raise this derived
            // property.
            OnPropertyChanged("IsProfileDetailVisible");
        }

        /// <summary>
        /// True only for a non-blank name that no existing profile uses ignoring case; for example
        /// Daily fails when daily already exists.
        /// </summary>
        private Boolean IsSaveAsNameValid()
        {
            if (String.IsNullOrWhiteSpace(saveAsText) || settingsProfiles.Where(x => x.Name.Equals(saveAsText, StringComparison.OrdinalIgnoreCase)).Any())
                return false;

            return true;
        }
        #endregion

        /// <summary>
        /// An empty id means no profile has been chosen yet, so the first profile in the list is
        /// assigned and kept on the container; the list must then hold at least one profile, or the
        /// index throws.
        /// </summary>
        protected Guid GetProfileFromParent()
        {
            Guid id = ActivityContainer.ActivitySettingsId;
            if (id.Equals(new Guid()))
            {
                ActivityContainer.ActivitySettingsId = settingsProfiles[0].Id;
            }
            return ActivityContainer.ActivitySettingsId;
        }

        /// <summary>
        /// Only on the disposing path: disposes the base first, then the current settings view
        /// model.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
                if (ProfileViewModel != null)
                    ProfileViewModel.Dispose();
            }
        }

        /// <summary>
        /// In editing mode, prompts to save when the edited profile is in the list and differs from
        /// the stored one, or when it is marked dirty, since &amp;&amp; binds before ||. Default
        /// profiles go through Save As because Save cannot overwrite them.
        /// </summary>
        public void CheckProfileEditing()
        {
            if (IsProfileEditing)
            {
                if (settingsProfiles.Any(p => p.Id == ProfileViewModel.SelectedProfile.Id) && ProfilesCollection.CheckSettingsChanged(ProfileViewModel.SelectedProfile, settingsProfiles) || ProfileViewModel.SelectedProfile.IsDirty)
                    if (MessageHandler.SendConfirm("Save profile changes?", "Profile '" + profileViewModel.SelectedProfile.Name + "' has changed. Do you want to save the changes?"))
                    {
                        if (ProfileViewModel.SelectedProfile.IsDefault)
                            SaveAsProfile();
                        else
                            SaveProfile();
                    }
            }
        }
        
        /// <summary>
        /// Rename is always enabled and Delete is disabled for the main activity; the item built
        /// from true sits between them.
        /// </summary>
        public override void ComposeContextMenuTree()
        {
            ContextMenuItems.Clear();
            ContextMenuItems.Add(new ContextMenuItem("RENAME", SolveRia.Properties.Resources.ContextMenu_Rename, RunContextCommand, true, "/SolveRia;component/Images/a.copy.png"));
            ContextMenuItems.Add(new ContextMenuItem(true));
            ContextMenuItems.Add(new ContextMenuItem("DELETE", SolveRia.Properties.Resources.ContextMenu_Remove, RunContextCommand, ActivityContainer.ActivityType != ActivityContainerType.Main, "/SolveRia;component/Images/a.cancel.png"));
        }

        /// <summary>
        /// Matches case-insensitively by upper-casing, and unknown commands are ignored. Delete
        /// removes this item from its parent's children.
        /// </summary>
        protected override void RunContext(String param)
        {
            switch (param.ToUpper())
            {
                case "RENAME":
                    IsEditing = true;
                    break;

                case "DELETE":
                    Parent.Children.Remove(this);
                    break;
            }
        }
    }
}
