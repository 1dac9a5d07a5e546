/*
 * Edits an email notification profile and decides which parts of the form are shown. Which
 * sections appear depends on the runtime subtype of the profile (error or imported, originator,
 * forward or other). The BodyType and ReplyMessageHandling setters raise changes for the
 * visibility properties derived from them. The body string holds message text or, when the body is
 * not plain text, an HTML file path filled by the browse command. The outgoing mail server profile
 * is chosen through a child selector built in the constructor.
 */
using CEActMailNotification;
using CEActMailNotification.Settings;
using CECommon;
using CECommonUI;
using CEImport.Settings;
using SolveRia.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using Telerik.Windows.Controls;

namespace SolveRia
{
    public class EmailNotificationViewModel : SettingsProfileViewModel
    {
        #region Constructors
        public EmailNotificationViewModel(CECommon.Settings.SettingsProfile selectedProfile, CECommonUI.TreeViewItemViewModel parent, bool isError = false) : base(selectedProfile, parent)
        {
            // The child selector is built from the shared outgoing mail profiles and this
            // profile's current OutgoingMailSettings; the cast requires selectedProfile to be an
            // EmailNotificationSettings.
            OutgoingMailSettingsVm = new ProfileStringSelectViewModel(Resources.OutgoingMail_Title, ProfilesCollection.OutgoingMailSettingsProfiles, ((EmailNotificationSettings)selectedProfile).OutgoingMailSettings, typeof(OutgoingMailSettingsViewModel), SelectedProfile, this);
            this.isError = isError;
            Icon = "/SolveRia;component/Images/EmailOK_16.png";
        }
        #endregion
        #region Global
        private bool isError;

        public new EmailNotificationSettings Settings
        {
            get { return (EmailNotificationSettings)SelectedProfile; }
            set { SelectedProfile = value; OnPropertyChanged(""); }
        }

        public bool IsEnabled
        {
            get { return Settings.Enabled; }
            set { Settings.Enabled = value; OnPropertyChanged("IsEnabled"); }
        }

        public string OriginalObjectCaption
        {
            get
            {
                // The caption depends on the loaded application: Capture gets the include-files
                // text, Archive the include-original-message text, and any other value throws
                // NotImplementedException when the caption is read.
                switch (Global.LoadedPlugin)
                {
                    case Applications.Capture:
                        return Resources.Message_EmailNotification_IncludeFiles;
                    case Applications.Archive:
                        return Resources.Message_EmailNotification_IncludeOriginalMsg;
                    default:
                        throw new NotImplementedException("Invalid plugin:" + Global.LoadedPlugin);
                }
            }
        }

        public NotificationBodyType BodyType
        {
            get { return Settings.BodyType; }

            set
            {
                // On a change the body is reset through OutgoingMailBody, because the same string
                // holds message text for Text bodies and a file path otherwise; that setter raises
                // its own change, then both body visibility properties are refreshed.
                if (value != Settings.BodyType)
                {
                    Settings.BodyType = value;
                    //clear the body message
                    OutgoingMailBody = "";   //this will update the view model
                    OnPropertyChanged("BodyType");
                    OnPropertyChanged("ShowBodyContent");
                    OnPropertyChanged("ShowBodyExternal");
                }
            }
        }

        public bool IncludeOrgObjectAsAttachment
        {
            get { return Settings.IncludeOrgObjectAsAttachment; }
            set { Settings.IncludeOrgObjectAsAttachment = value; OnPropertyChanged("IncludeOrgObjectAsAttachment"); }
        }

        public bool IncludeOriginalAttachments
        {
            get { return Settings.IncludeOriginalAttachments; }
            set { Settings.IncludeOriginalAttachments = value; OnPropertyChanged("IncludeOriginalAttachments"); }
        }

        public bool IncludeDocuments
        {
            get { return Settings.IncludeDocuments; }
            set { Settings.IncludeDocuments = value; OnPropertyChanged("IncludeDocuments"); }
        }

        public string DocumentNameFormat
        {
            get { return Settings.DocumentNameFormat; }
            set { Settings.DocumentNameFormat = value; OnPropertyChanged("DocumentNameFormat"); }
        }

        public string OutgoingMailTo
        {
            get { return Settings.OutgoingMailTo; }
            // Surrounding whitespace is trimmed before storing, and a null value stays null.
            set { Settings.OutgoingMailTo = value?.Trim(); OnPropertyChanged("OutgoingMailTo"); }
        }



        //content
        public Visibility ContentVisibility
        {
            get
            {
                // The content section is collapsed when a custom reply is used;
                // ReplyMessageHandling raises this property whenever it changes.
                if (((EmailNotificationSettings)SelectedProfile).ReplyMessageHandling == ReplyMsgHandling.UseCustomReply)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }
        #endregion
        #region Email
        public Visibility ReplyVisibility
        {
            get
            {
                // Visibility is decided by the profile's runtime type, and is also matches
                // subclasses; only the two originator variants show the reply options.
                if ((SelectedProfile is EmailNotificationSettingsErrorOriginator) || (SelectedProfile is EmailNotificationSettingsImportedOriginator))
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        public Visibility ShowTo
        {
            get
            {
                // The recipient field appears for the forward and other variants, error and
                // imported alike, but not for the originator variants.
                if ((SelectedProfile is EmailNotificationSettingsErrorForward) || (SelectedProfile is EmailNotificationSettingsImportedForward) || (SelectedProfile is EmailNotificationSettingsErrorOther) || (SelectedProfile is EmailNotificationSettingsImportedOther))
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        public Visibility ShowIncludeOriginalAttachments
        {
            get
            {
                // Original attachments can be included for forward and originator variants but not
                // for the other variants.
                if ((SelectedProfile is EmailNotificationSettingsErrorForward) || (SelectedProfile is EmailNotificationSettingsImportedForward) || (SelectedProfile is EmailNotificationSettingsErrorOriginator) || (SelectedProfile is EmailNotificationSettingsImportedOriginator))
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        public Visibility ShowIncludeConvertedAttachments
        {
            get
            {
                // Converted attachments apply only to the three imported variants; no error
                // variant shows them.
                if ((SelectedProfile is EmailNotificationSettingsImportedOther) || (SelectedProfile is EmailNotificationSettingsImportedForward) || (SelectedProfile is EmailNotificationSettingsImportedOriginator))
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        #endregion
        #region Content
        public Visibility ShowBodyContent
        {
            get
            {
                // ShowBodyContent and ShowBodyExternal are exact opposites: a Text body shows the
                // content controls, and any other type shows the external-body controls.
                if (BodyType == NotificationBodyType.Text)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public Visibility ShowBodyExternal
        {
            get
            {
                if (BodyType == NotificationBodyType.Text)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }


        public string OutgoingMailBody
        {
            get
            {
                // Reading turns a null body into an empty string in the settings themselves, so
                // bound controls and BrowseBodyFilePath receive a string rather than null.
                if (Settings.OutgoingMailBody == null)
                {
                    Settings.OutgoingMailBody = "";
                }
                return Settings.OutgoingMailBody;
            }
            set
            {
                Settings.OutgoingMailBody = value;
                OnPropertyChanged("OutgoingMailBody");
            }
        }

        public string OutgoingMailSubject
        {
            get
            {
                // The same null-to-empty rule applies to the subject; the setter compares with the
                // stored value and only writes and notifies on a change.
                if (Settings.OutgoingMailSubject == null)
                {
                    Settings.OutgoingMailSubject = "";
                }
                return Settings.OutgoingMailSubject;
            }
            set
            {
                if (!Settings.OutgoingMailSubject.Equals(value))
                {
                    Settings.OutgoingMailSubject = value;
                    OnPropertyChanged("OutgoingMailSubject");
                }
            }
        }


        public ReplyMsgHandling ReplyMessageHandling
        {
            get { return Settings.ReplyMessageHandling; }
            set
            {
                // A change also refreshes ContentVisibility, which depends on this value.
                if (Settings.ReplyMessageHandling != value)
                {
                    Settings.ReplyMessageHandling = value;
                    OnPropertyChanged("ReplyMessageHandling");
                    OnPropertyChanged("ContentVisibility");
                }
            }
        }

        private DelegateCommand browseBodyFilePathCommand;
        public DelegateCommand BrowseBodyFilePathCommand
        {
            get
            {
                if (browseBodyFilePathCommand == null)
                {
                    // Created once on first read and always executable.
                    browseBodyFilePathCommand = new DelegateCommand(p => BrowseBodyFilePath(), p => true);
                }
                return browseBodyFilePathCommand;
            }
        }

        /// <summary>
        /// Opens a file dialog limited to .htm and .html files and, on confirmation, stores the
        /// chosen path as the body.
        /// </summary>
        private void BrowseBodyFilePath()
        {
            BrowseHandler dlg = new BrowseHandler();

            dlg.DefaultExtension = ".html";
            dlg.DefaultFilter = "Html Files (.htm .html)|*.htm;*.html";

            // When the current body already names a path whose folder exists, the dialog starts
            // there: a body of C:\Mail\notice.html opens in C:\Mail. An empty body or a missing
            // folder leaves the dialog's default start folder.
            if (!string.IsNullOrWhiteSpace(OutgoingMailBody) && Directory.Exists(Path.GetDirectoryName(OutgoingMailBody)))
            {
                dlg.InitialDirectory = Path.GetDirectoryName(OutgoingMailBody);
            }

            // Cancelling leaves the body unchanged.
            if (dlg.OpenFileDialog() == true)
            {
                OutgoingMailBody = dlg.SelectedLocation;
            }
        }
        #endregion
        #region Error
        public bool AddReplyBodyToFlow
        {
            get { return Settings.AddReplyBodyToFlow; }
            set
            {
                // Both reply-to-flow flags write and notify only on a real change.
                if (Settings.AddReplyBodyToFlow != value)
                {
                    Settings.AddReplyBodyToFlow = value;
                    OnPropertyChanged("AddReplyBodyToFlow");
                }
            }
        }

        public bool AddReplyMsgToFlow
        {
            get { return Settings.AddReplyMsgToFlow; }
            set
            {
                if (Settings.AddReplyMsgToFlow != value)
                {
                    Settings.AddReplyMsgToFlow = value;
                    OnPropertyChanged("AddReplyMsgToFlow");
                }
            }
        }


        #endregion

        #region Sub-view models
        private ProfileStringSelectViewModel outgoingMailSettingsVm;
        public ProfileStringSelectViewModel OutgoingMailSettingsVm
        {
            get { return outgoingMailSettingsVm; }
            set
            {
                outgoingMailSettingsVm = value;
                OnPropertyChanged("OutgoingMailSettingsVm");
            }
        }
        #endregion

        #region Lists
        /// <summary>
        /// Value and description pairs for the message and error field enums, rebuilt on each read.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> MessageFieldsList
        {
            get
            {
                return CECommon.EnumHelper.GetAllValuesAndDescriptions<CECommonUI.CEFieldsImportMessageArchive>();
            }
        }

        public IEnumerable<KeyValuePair<string, string>> ErrorFieldsList
        {
            get
            {
                return CECommon.EnumHelper.GetAllValuesAndDescriptions<CECommonUI.CEFieldsError>();
            }
        }

        public IEnumerable<KeyValuePair<string, string>> ReplyMessageHandlingList
        {
            get { return CECommon.EnumHelper.GetAllValuesAndDescriptions<ReplyMsgHandling>(); }
        }
        public IEnumerable<KeyValuePair<string, string>> BodyTypesList
        {
            get { return CECommon.EnumHelper.GetAllValuesAndDescriptions<NotificationBodyType>(); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The flag passed is true only when the profile's exact type, compared with GetType rather
        /// than is, is one of the three error variants, so a subclass of one of them gets false.
        /// </summary>
        public override void ComposeContextMenu()
        {
            if (Parent == null)
            {
                ComposeContextMenuFields(SelectedProfile.GetType() == typeof(EmailNotificationSettingsErrorOther) || SelectedProfile.GetType() == typeof(EmailNotificationSettingsErrorOriginator) || SelectedProfile.GetType() == typeof(EmailNotificationSettingsErrorForward));
            }
            else
            {
                ComposeContextMenuFields(SelectedProfile.GetType() == typeof(EmailNotificationSettingsErrorOther) || SelectedProfile.GetType() == typeof(EmailNotificationSettingsErrorOriginator) || SelectedProfile.GetType() == typeof(EmailNotificationSettingsErrorForward));
            }
        }
        #endregion
    }
}
