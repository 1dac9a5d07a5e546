/*
 * Wraps one SettingsProfile as a row in the profiles tree, exposing its name, id, default flag,
 * link target and type description for binding. Renaming checks the new name against the shared
 * profiles list, ignoring case, and script profiles also go through the scripting engine, which
 * allows renaming only in advanced mode. EditProfile loads a copy of the profile, builds the
 * dialog's view model by reflection from ViewModelType, and opens a SettingsDialog or brings
 * forward one already open. When that dialog closes, Dialog_PreviewClosed re-reads the profile
 * from the shared list by Id and writes this view model back into the parent's collection so the
 * tree refreshes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using CEActAnnotations.Settings;
using CEActArchive.Settings;
using CEActClassification.Settings;
using VeltaRio.Settings;
using CEActFileConverter.Settings;
using CEActMailNotification.Settings;
using CEActRecognition.Settings;
using CEActRouting.Settings;
using CEActScripting.Settings;
using CEActValidation.Settings;
using CECommonUI;
using CEImport.Settings;
using SolveRia.Properties;
using Telerik.Windows.Controls;
using ScriptSettings = CEActScripting.Settings.ScriptSettings;

namespace SolveRia
{
    /// <summary>
	/// Display profile in tree view.
	/// </summary>
    public class ProfileViewModel : ViewModelBase, IGuidIdentified, ISettingsObjectViewModel
    {
        /// <summary>
        /// Display text only; read and written through LinkedTo, whose setter raises no change
        /// notification.
        /// </summary>
        private string linkedTo;
        private string typeDesc;
        /// <summary>
        /// Shared list used for the rename check and passed to the dialog; after the dialog closes
        /// the profile is re-read from here by Id.
        /// </summary>
        private List<SettingsProfile> profiles;
        /// <summary>
        /// Passed unchanged to SettingsDialogViewModel; this class never invokes it.
        /// </summary>
        private Action saveAsAction;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProfileViewModel"/> class.
        /// </summary>
        /// <param name="settingsProfile">Profile</param>
        /// <param name="typeDesc">Type description</param>
        /// <param name="linkedTo">Linked to this profile</param>
        /// <param name="profiles">All profiles</param>
        /// <param name="viewModelType">View model</param>
        /// <param name="saveAsAction">Action to prepare SaveAs of profile.</param>
        /// <param name="parent">Parent.</param>
        public ProfileViewModel(SettingsProfile settingsProfile, string typeDesc, string linkedTo, List<SettingsProfile> profiles, Type viewModelType, Action saveAsAction, BaseProfilesViewModel parent)
        {
            // Stores references, so the profile and the profiles list are shared with the caller.
            SettingsProfile = settingsProfile;
            this.typeDesc = typeDesc;
            this.linkedTo = linkedTo;
            this.profiles = profiles;
            ViewModelType = viewModelType;
            this.saveAsAction = saveAsAction;
            Parent = parent;
        }

        /// <summary>
        /// Gets or sets parent.
        /// </summary>
        public BaseProfilesViewModel Parent { get; set; }

        /// <summary>
        /// Profiles available.
        /// </summary>
        public List<SettingsProfile> Profiles
        {
            get
            {
                return profiles;
            }
        }

        /// <summary>
        /// Profile referred to, can be null.
        /// </summary>
        public ISettingsObject SettingsObject
        {
            get
            {
                // The same object as SettingsProfile, typed as ISettingsObject.
                return SettingsProfile;
            }
        }

        /// <summary>
        /// Profile.
        /// </summary>
        public SettingsProfile SettingsProfile { get; set; }

        /// <summary>
        /// Gets or sets view model type of settings dialog for underlying profile.
        /// </summary>
        public Type ViewModelType { get; set; }

        /// <summary>
        /// Profile name.
        /// </summary>
        public string ProfileName
        {
            get
            {
                return SettingsProfile.Name;
            }

            set
            {
                // Trimming first means " Scan " and "Scan" count as the same name; a null value
                // stays null.
                value = value?.Trim();
                // The Equals here is case-sensitive, and the uniqueness check below skips this
                // profile itself, so a case-only rename such as "scan" to "Scan" gets through.
                if (SettingsProfile.Name == null || !SettingsProfile.Name.Equals(value))
                {
                    // check name uniqueness
                    if (!Profiles.Any(p => p.Name.Equals(value, StringComparison.InvariantCultureIgnoreCase) && p != SettingsProfile))
                    {
                        // Script profiles go through the scripting engine, which checks the new
                        // name against existing script class names and class-name validity.
                        if (SettingsProfile is ScriptSettings || SettingsProfile is IScriptObject)
                        {
                            // In standard mode a script profile can't be renamed; the popup below
                            // is shown and the name stays as it was.
                            if (MainSettings.IsAdvancedMode)
                            {
                                // in advanced mode only && check script class name
                                if (CEScripting.Scripting.ClassNameExists(value))
                                {
                                    MessageHandler.SendPopupError(Resources.Message_ObjectName_Title, string.Format(Resources.Message_Error_ScriptNameExists, value));
                                }
                                else
                                {
                                    if (CEScripting.Scripting.IsValidClassName(value))
                                    {
                                        // Must run before the assignment, because it takes the old
                                        // name from SettingsProfile.Name, which is gone once the
                                        // new value is stored.
                                        CEScripting.Scripting.UpdateDocumentName(SettingsProfile.Name, value);
                                        SettingsProfile.Name = value;
                                    }
                                    else
                                    {
                                        MessageHandler.SendPopupError(Resources.Message_ObjectName_Title, string.Format(Resources.Message_Error_CClassNameNotValid, value));
                                    }
                                }
                            }
                            else
                            {
                                MessageHandler.SendPopupError(Resources.Message_ObjectName_Title, Resources.Message_Error_RenameActivitiesWithScriptingNotInStandardMode);
                            }
                        }
                        else
                        {
                            SettingsProfile.Name = value;
                        }
                    }
                    else
                    {
                        // Duplicate name: the profile keeps its old name.
                        MessageHandler.SendPopupError(Resources.Message_ObjectName_Title, string.Format(Resources.Message_Error_ProfileNameExists, value));
                    }

                    // Raised whenever the name differed, even when the rename was refused, so a
                    // bound edit box re-reads ProfileName and shows the name actually kept.
                    OnPropertyChanged(nameof(ProfileName));
                }
            }
        }

        /// <summary>
        /// Gets or sets Id of profile.
        /// </summary>
        public Guid Id
        {
            get
            {
                // Id comes only from the wrapped profile.
                return SettingsProfile.Id;
            }

            set
            {
                // can not be set directly
            }
        }

        /// <summary>
        /// Gets a value indicating whether this profile is default profile.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                // Read from the wrapped profile.
                return SettingsProfile.IsDefault;
            }

            set
            {
                // can not be set directly
            }
        }

        /// <summary>
        /// Gets or sets object name profile is linked to.
        /// </summary>
        public string LinkedTo
        {
            get
            {
                return linkedTo;
            }

            set
            {
                linkedTo = value;
            }
        }

        /// <summary>
        /// Gets or sets profile type description.
        /// </summary>
        public string ProfileType
        {
            get
            {
                return typeDesc;
            }

            set
            {
                typeDesc = value;
            }
        }

        /// <summary>
        /// Edit profile - popup dialog.
        /// </summary>
        public void EditProfile()
        {
            MessageHandler.SendMessage(string.Format(Resources.Message_EditProfile, ProfileName));
            // The dialog edits a copy loaded by Id, not the instance shown in the tree.
            SettingsProfile item = ProfilesCollection.LoadSettingsCopy(Id, Profiles);
            // These are the arguments for the ViewModelType constructor: the copy, then null; some
            // profile types add a third bool argument below.
            List<object> parameterList = new List<object> { item, null };

            // special cases with additional view models
            if (item is EmailNotificationSettingsErrorOriginator || item is EmailNotificationSettingsErrorForward || item is EmailNotificationSettingsErrorOther || item is ArchiveSettingsError || item is CompletionErrorSettings)
            {
                // Error variants of notification, archive and completion profiles get true.
                parameterList.Add(true); // viewModelError
            }
            else if (item is EmailNotificationSettingsImportedOriginator || item is EmailNotificationSettingsImportedForward || item is EmailNotificationSettingsImportedOther || item is ArchiveSettingsImported || item is CompletionProcessedSettings)
            {
                parameterList.Add(false); // viewModelError
            }

            // Script profiles pass their own IsError flag as the bool argument.
            if (item is ScriptSettings)
            {
                ScriptSettings scriptsettings = item as ScriptSettings;
                parameterList.Add(scriptsettings.IsError); // viewModelError
            }

            // Activator.CreateInstance needs a constructor on ViewModelType that matches the
            // argument count, either two or three arguments depending on the profile type.
            SettingsProfileViewModel viewModel = (SettingsProfileViewModel)Activator.CreateInstance(ViewModelType, parameterList.ToArray());

            var vm = new SettingsDialogViewModel(viewModel, this, item.GetType().ToString(), profiles, saveAsAction);
            // A window whose title equals the dialog name is reused, so opening the same profile
            // again brings that window forward instead of opening a second one.
            var window = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Title.Equals(vm.DialogName));
            if (window == null)
            {
                var dialog = new SettingsDialog();
                // The handler unsubscribes itself when the dialog closes.
                dialog.PreviewClosed += Dialog_PreviewClosed;
                dialog.DataContext = vm;
                // The first window in Application.Current.Windows owns the dialog, and the dialog
                // opens centred on it.
                dialog.Owner = Application.Current.Windows[0];
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // Validation, extraction and OCR settings open maximized; the other profile types
                // get the sizing below.
                if (vm.SettingsVm.SettingsObject is ValidationSettings || vm.SettingsVm.SettingsObject is ExtractionSettings || vm.SettingsVm.SettingsObject is OcrSettings)
                {
                    dialog.WindowState = WindowState.Maximized;
                    dialog.Show();
                }
                else
                {
                    // Shown before sizing so ActualHeight is measured. Width is 80% of the primary
                    // screen, capped at 800: a 1920-pixel screen gives 800, a 900-pixel screen
                    // gives 720.
                    dialog.Show();
                    dialog.Width = Math.Min(SystemParameters.PrimaryScreenWidth * 0.8, 800);
                    // Height is capped at 80% of the primary screen, which is 864 on a 1080-pixel
                    // screen.
                    if (dialog.ActualHeight > SystemParameters.PrimaryScreenHeight * 0.8)
                    {
                        dialog.Height = SystemParameters.PrimaryScreenHeight * 0.8;
                    }

                    // Keeps the top edge at least 30 pixels from the top of the screen.
                    if (dialog.Top < 30)
                    {
                        dialog.Top = 30;
                    }
                }
            }
            else
            {
                window.Activate();
            }
        }

        /// <summary>
        /// Forces the sending dialog to maximized; Dialog_PreviewClosed detaches it.
        /// </summary>
        private void Dialog_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            (sender as SettingsDialog).WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// Copy new profile to underlying profiles.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Dialog_PreviewClosed(object sender, WindowPreviewClosedEventArgs e)
        {
            // First throws if the Id is no longer in profiles. Afterwards this view model wraps
            // whatever instance the list holds for that Id.
            SettingsProfile = profiles.First(p => p.Id.Equals(SettingsProfile.Id));
            // Every entry in Parent.Profiles with a matching Id is replaced by this view model,
            // which makes the tree refresh its row.
            for (int i = 0; i < Parent.Profiles.Count; i++)
            {
                if (Id.Equals(Parent.Profiles[i].Id))
                {
                    Parent.Profiles[i] = this; // trigger property changed event in underlying collection
                }
            }

            (sender as SettingsDialog).PreviewClosed -= Dialog_PreviewClosed;
            (sender as SettingsDialog).SizeChanged -= Dialog_SizeChanged;
            // Returns focus to the main window.
            Application.Current.Windows[0].Activate();
        }
    }
}
