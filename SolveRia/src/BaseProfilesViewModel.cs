/*
 * Shows one group of stored settings profiles as a tree node, with its caption, icon and child
 * list all chosen by a ProfileGroups value fixed at construction. Each read of Profiles rebuilds
 * the list from the ProfilesCollection lists. GenerateProfilesList wraps each stored profile in a
 * ProfileViewModel, together with a text naming the workflows, locators, accounts or other
 * profiles found to refer to its id. Adds and removes on the view collection write through to the
 * stored lists via Profiles_CollectionChanged. ComposeContextMenu builds commands for the current
 * selection, and RunContext sends them to copy, paste, remove, edit or replace-by. Paste and
 * replace rewrite ids in shared global settings and then raise a Profiles change, so the list and
 * its linked text are rebuilt.
 */
using VeltaRio.Settings.ExtractionTypes;
using VeltaRio.Settings;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using CECommon;
using CECommonUI;
using CEImport.Settings;
using CEScripting;
using Microsoft.Win32;
using System.ComponentModel;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DataControls;
using Telerik.Windows.Controls.FieldList;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.DragDrop;
using System.Collections.Specialized;
using System.Reflection;
using SolveRia.Properties;
using Telerik.Windows.Controls.Docking;
using CEActRecognition.Settings;
using CEActImageCleanup.Settings;
using CEActZoneRemoval.Settings;
using CEActExtInfoExport.Settings;
using CEActValidation.Settings;

namespace SolveRia
{
    /// <summary>
    /// View model for the base profile (custom) treeview
    /// </summary>
    public class BaseProfilesViewModel : TreeViewHeaderViewModel
    {

        /// <summary>
        /// Each member selects the caption in Name, the icon in Icon and the stored lists gathered
        /// in Profiles. Members take implicit integer values from their position, starting at 0 for
        /// Archiving, so inserting a member shifts the number of every member after it.
        /// </summary>
        public enum ProfileGroups
        {
            Archiving,
            Annotations,
            Conversion,
            Import,
            Notifications,
            Export,
            ImageCleanup,
            Compression,
            Recognition,
            Extraction,
            Separation,
            Merging,
            Classification,
            Removal,
            Validation,
            FileInsertion,
            Plugins,
            Packaging,
            Sorting,
            Scripting,
            Routing,
            ZoneRemoval,
            Completion,
            Condition,
            DupRemoval,
            Stuf,
            Mip
        }


        /// <summary>
        /// Set only by the constructor and never reassigned in this class, so a node's caption,
        /// icon and listed profiles never switch to another group.
        /// </summary>
        ProfileGroups profileGroup;
        /// <summary>
        /// Created on the first read of Profiles and kept afterwards. PasteProfile and
        /// RemoveProfile add to and remove from this field directly, so the write-through handler
        /// attached in Profiles runs for their changes.
        /// </summary>
        RadObservableCollection<ProfileViewModel> profiles;
        /// <summary>
        /// Backing store for BaseSettings. The profile lists are read from ProfilesCollection
        /// rather than from this field, so replacing it does not by itself change what Profiles
        /// returns.
        /// </summary>
        CEBaseSettings settings;
        /// <summary>
        /// Backing field for SelectedItem. Some members read the field and others the property, and
        /// both give the same value because the getter returns the field unchanged.
        /// </summary>
        ProfileViewModel selectedItem;

        /// <summary>
        /// Only stores the settings and the group. The profile collection is not built until
        /// Profiles is first read.
        /// </summary>
        public BaseProfilesViewModel(CEBaseSettings settings, ProfileGroups profileGroup) : base(true, "", null)
        {
            this.settings = settings;
            this.profileGroup = profileGroup;
            // Goes through the Icon override's setter into the base.
            Icon = "/SolveRia;component/Images/a.account.png";
        }

        /// <summary>
        /// Keeps the backing settings lists in step with the view collection. Add and Remove write
        /// through to those lists. Replace and Reset are ignored, so the Clear in the Profiles
        /// getter never empties the stored settings. Any other action, such as Move, throws.
        /// </summary>
        private void Profiles_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only index 0 of NewItems or OldItems is read, so each event is treated as carrying a
            // single item. The Add and Remove calls in this class each pass one view model.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // An added view model's profile is first removed from the backing list and
                    // then appended, so it ends up in the list exactly once and at the end, even
                    // if it was already there.
                    List<SettingsProfile> profiles = ((ProfileViewModel)e.NewItems[0]).Profiles;
                    profiles.Remove(((ProfileViewModel)e.NewItems[0]).SettingsProfile);
                    profiles.Add(((ProfileViewModel)e.NewItems[0]).SettingsProfile);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // A Remove also deletes the profile from its stored list. Removing the view
                    // model is therefore enough to delete the profile itself.
                    var profile = ((ProfileViewModel)e.OldItems[0]).SettingsProfile;
                    ((ProfileViewModel)e.OldItems[0]).Profiles.Remove(profile);
                    //get rid of preview profile if necessary
                    if (profile is IScriptObject)
                        Scripting.DocumentRemove(profile.Name);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    break;
                case NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    // Move is not supported and ends up here. Reordering the view collection would
                    // throw instead of being silently ignored.
                    throw new Exception("Unhandled profiles observablecollection action: " + e.Action.ToString());
            }
        }

        /// <summary>
        /// Base settings this treeview item belongs to
        /// </summary>
        public CEBaseSettings BaseSettings
        {
            // Returns the instance given to the constructor or the last one assigned.
            get { return settings; }
            set
            {
                settings = value;
                // Only BaseSettings is announced. Bindings to Profiles are not refreshed by this
                // assignment.
                OnPropertyChanged(nameof(BaseSettings));
            }
        }

        /// <summary>
        /// The currently selected item in the listbox
        /// </summary>
        public ProfileViewModel SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // Stores the selection as given, including null. With null, SelectedItemValue is
                // empty, CanPasteProfile is false and the selection-dependent menu items are
                // disabled the next time the menu is composed.
                selectedItem = value;
                OnPropertyChanged(nameof(SelectedItem));
            }
        }

        /// <summary>
        /// Read and write access to the selected profile's name as plain text.
        /// </summary>
        public string SelectedItemValue
        {
            // Empty when nothing is selected. Setting it with no selection is ignored.
            get { return selectedItem != null ? selectedItem.ProfileName : "" ; }
            set
            {
                if (selectedItem != null)
                {
                    // Change notifications are only raised when the name actually differs.
                    // Rebinding the same text does nothing.
                    if (!selectedItem.ProfileName.Equals(value))
                    {
                        // No uniqueness check is made here. PasteProfile, by contrast, appends a
                        // numeric suffix to avoid a clashing name.
                        selectedItem.ProfileName = value;
                        OnPropertyChanged(nameof(SelectedItemValue));
                        // SelectedItem is announced as well, so bindings that show the selected
                        // view model pick up the renamed item.
                        OnPropertyChanged(nameof(SelectedItem));
                    }
                }
            }
        }





        /// <summary>
        /// Profile group (type) of this item
        /// </summary>
        public ProfileGroups ProfileGroup { get { return profileGroup; } }

        /// <summary>
        /// Name of the base profiles item
        /// </summary>
        public override string Name
        {
            get
            {
                // Each declared group maps to a fixed caption, mostly from localized resources.
                // Only Stuf, Mip and DupRemoval return literal English text. The default branch is
                // reached only by a value cast from an integer outside the declared members.
                switch (ProfileGroup)
                {
                    // Plugins gets a caption here, even though Profiles lists nothing for it in
                    // this class.
                    case ProfileGroups.Plugins: return Properties.Resources.ProfileGroups_PlugIns;
                    case ProfileGroups.Annotations: return Properties.Resources.ProfileGroups_Annotations;
                    case ProfileGroups.Archiving: return Properties.Resources.ProfileGroups_Archiving;
                    case ProfileGroups.Compression: return Properties.Resources.ProfileGroups_Compression;
                    // The Import group is captioned with the Content resource, which matches the
                    // ContentSettingsProfiles list it shows in Profiles.
                    case ProfileGroups.Import: return Properties.Resources.ProfileGroups_Content;
                    case ProfileGroups.Conversion: return Properties.Resources.ProfileGroups_Conversion;
                    case ProfileGroups.Extraction: return Properties.Resources.ProfileGroups_Extraction;
                    case ProfileGroups.Validation: return Properties.Resources.ProfileGroups_Validation;
                    case ProfileGroups.FileInsertion: return Properties.Resources.ProfileGroups_FileInsertion;
                    case ProfileGroups.Stuf: return "StUF";
                    case ProfileGroups.Mip: return "Microsoft Information Protection";
                    case ProfileGroups.Export: return Properties.Resources.ProfileGroups_Export;
                    case ProfileGroups.ImageCleanup: return Properties.Resources.ProfileGroups_ImageCleanup;
                    case ProfileGroups.Notifications: return Properties.Resources.ProfileGroups_Notifications;
                    case ProfileGroups.Recognition: return Properties.Resources.ProfileGroups_Recognition;
                    case ProfileGroups.Separation: return Properties.Resources.ProfileGroups_Separation;
                    case ProfileGroups.Classification: return Properties.Resources.ProfileGroups_Classification;
                    case ProfileGroups.Merging: return Properties.Resources.ProfileGroups_Merging;
                    case ProfileGroups.DupRemoval: return "Duplicates removal";
                    case ProfileGroups.Packaging: return Properties.Resources.ProfileGroups_Packaging;
                    case ProfileGroups.Sorting: return Properties.Resources.ProfileGroups_Sorting;
                    case ProfileGroups.Removal: return Properties.Resources.ProfileGroups_Removal;
                    case ProfileGroups.ZoneRemoval: return Properties.Resources.ProfileGroups_ZoneRemoval;
                    case ProfileGroups.Routing: return Properties.Resources.ProfileGroups_Routing;
                    case ProfileGroups.Scripting: return Properties.Resources.ProfileGroups_Scripting;
                    case ProfileGroups.Completion: return Properties.Resources.ProfileGroups_Completion;
                    case ProfileGroups.Condition: return Properties.Resources.ProfileGroups_Condition;
                    default:
                        // For an out-of-range group the caption falls back to whatever the base
                        // holds. This is the only case where a value given to the setter is shown.
                        return base.Name;
                }
            }
            set
            {
                // Stored in the base, but for every declared group the getter ignores it and
                // returns the fixed caption.
                base.Name = value;
            }
        }

        /// <summary>
        /// Initializes the collection of profiles
        /// </summary>
        public virtual RadObservableCollection<ProfileViewModel> Profiles
        {
            get
            {
                // The collection and its handler are created once and reused. Attaching the
                // handler on every read would make each Add or Remove write through to the backing
                // list several times.
                if (profiles == null)
                {
                    profiles = new RadObservableCollection<ProfileViewModel>();
                    profiles.CollectionChanged += Profiles_CollectionChanged;
                }

                // The list is rebuilt from the stored settings on every read, so each read
                // reflects current links and names. Notifications are suspended so the rebuild
                // surfaces as a single change. The Reset that follows is ignored by
                // Profiles_CollectionChanged, so clearing here leaves the backing lists untouched.
                profiles.SuspendNotifications();
                profiles.Clear();

                // Each group lists one or more stored lists. Each list is paired with a caption
                // and the view model type used to edit its profiles. Plugins has no case, so that
                // group returns an empty collection from this class.
                switch (ProfileGroup)
                {
                    // The AddRange order sets the display order, so for Archiving the error
                    // profiles come first and the imported profiles follow. The same holds for
                    // every multi-list group below.
                    case ProfileGroups.Archiving:
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.ArchiveSettingsErrorProfiles, Properties.Resources.ProfilesView_Archive_Error, typeof(ArchivingViewModel)));
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.ArchiveSettingsImportedProfiles, Properties.Resources.ProfilesView_Archive_Imported, typeof(ArchivingViewModel)));
                         break;
                    case ProfileGroups.Annotations:
                        // Barcode and text annotation profiles share the group but open in
                        // different view model types, passed as the third argument.
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.BarcodeAnnotationSettingsProfiles, Properties.Resources.ProfilesView_Annotation_Barcode, typeof(BarcodeAnnotationViewModel)));
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.TextAnnotationSettingsProfiles, Properties.Resources.ProfilesView_Annotation_Text, typeof(TextAnnotationViewModel)));
                        break;
                    case ProfileGroups.Compression:
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.TifCompressionSettingsProfiles, Properties.Resources.ProfilesView_Compression_TIFF, typeof(TifCompressionSettingsViewModel)));
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.JpegCompressionSettingsProfiles, Properties.Resources.ProfilesView_Compression_JPG, typeof(JpegCompressionSettingsViewModel)));
                        // PDF export profiles are shown in the Compression group next to the TIFF
                        // and JPEG lists. GenerateProfilesList counts convert profiles whose
                        // active PDF type settings refer to them.
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.PdfExportSettingsProfiles, Properties.Resources.ProfilesView_Compression_PDF, typeof(PdfExportSettingsViewModel)));
                        break;
                    case ProfileGroups.Conversion:
                        // Conversion profiles are also scanned as referrers when the cleanup and
                        // compression lists are built.
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.ConvertSettingsProfiles, Properties.Resources.ProfilesView_Conversion, typeof(ConvertSettingsViewModel)));
                        break;
                    case ProfileGroups.Extraction:
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.ExtractionSettingsProfiles, Properties.Resources.ProfilesView_Extraction, typeof(ExtractionSettingsViewModel)));
                        break;
                    case ProfileGroups.Validation:
                        // Standard validation profiles are always listed for this group. The next
                        // two lists depend on the execution mode.
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.ValidationSettingsProfiles, Properties.Resources.ProfilesView_Validation, typeof(ValidationSettingsViewModel)));
                        // Zone selection and document review profiles are only listed when running
                        // as the designer.
                        if (Global.ExecutionMode == ExecutionModes.Designer)
                        {
                            profiles.AddRange(GenerateProfilesList(ProfilesCollection.ZoneSelectionSettingsProfiles, Properties.Resources.ProfilesView_ZoneSelection, typeof(ZoneSelectionSettingsViewModel)));
                            profiles.AddRange(GenerateProfilesList(ProfilesCollection.DocReviewSettingsProfiles, "Document review profiles", typeof(DocReviewSettingsViewModel)));
                        }
                        break;
                    case ProfileGroups.FileInsertion:
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.FileInsertionSettingsProfiles, Properties.Resources.ProfilesView_FileInsert, typeof(FileInsertionViewModel)));
                        break;
                    case ProfileGroups.Stuf:
                        // The StUF import and export lists use literal captions rather than
                        // resources.
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.StufImportSettingsProfiles, "StUF import settings", typeof(StufImportViewModel)));
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.StufExportSettingsProfiles, "StUF export settings", typeof(StufExportViewModel)));
                        break;
                    case ProfileGroups.Mip:
                        // The MIP group has a single list whose caption is the same literal text
                        // as the group name.
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.MipSettingsProfiles, "Microsoft Information Protection", typeof(MipViewModel)));
                        break;
                    case ProfileGroups.Separation:
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.SeparationSettingsProfiles, Properties.Resources.ProfilesView_Separation, typeof(SeparationViewModel)));
                        break;
                    case ProfileGroups.Classification:
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.ClassificationSettingsProfiles, Properties.Resources.ProfilesView_Classification, typeof(ClassificationViewModel)));
                        break;
                    case ProfileGroups.Merging:
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.MergeSettingsProfiles, Properties.Resources.ProfilesView_Merging, typeof(MergeViewModel)));
                        break;
                    case ProfileGroups.DupRemoval:
                        // Duplicates removal likewise uses a literal caption identical to its
                        // group name.
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.DupRemovalSettingsProfiles, "Duplicates removal", typeof(DupRemovalViewModel)));
                        break;
                    case ProfileGroups.Packaging:
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.PackageSettingsProfiles, Properties.Resources.ProfilesView_Packaging, typeof(PackageViewModel)));
                        break;
                    case ProfileGroups.Sorting:
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.SortSettingsProfiles, Properties.Resources.ProfilesView_Sorting, typeof(SortViewModel)));
                        break;
                    case ProfileGroups.Removal:
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.RemovalSettingsProfiles, Properties.Resources.ProfilesView_Removal, typeof(RemovalViewModel)));
                        break;
                    case ProfileGroups.ZoneRemoval:
                        // The caption reuses the group-name resource ProfileGroups_ZoneRemoval
                        // rather than a ProfilesView resource.
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.ZoneRemovalSettingsProfiles, Properties.Resources.ProfileGroups_ZoneRemoval, typeof(ZoneRemovalViewModel)));
                        break;
                    case ProfileGroups.Routing:
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.RoutingSettingsProfiles, Properties.Resources.ProfilesView_Routing, typeof(RoutingViewModel)));
                        break;
                    case ProfileGroups.Scripting:
                        // Both scripting lists open in ScriptActivityViewModel, and only the
                        // caption tells them apart.
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.ScriptSettingsProfiles, Properties.Resources.ProfilesView_Scripting, typeof(ScriptActivityViewModel)));
                        // Scripting error profiles are only listed when running as the designer.
                        if (Global.ExecutionMode == ExecutionModes.Designer)
                            profiles.AddRange(GenerateProfilesList(ProfilesCollection.ScriptErrorSettingsProfiles, "Scripting error profiles", typeof(ScriptActivityViewModel)));
                        break;
                    case ProfileGroups.Recognition:
                        // Seven recognition lists are shown in a fixed order: general recognition,
                        // OCR, zonal OCR, barcode, zonal barcode, ICR and OMR. Links between them,
                        // such as OCR profiles included by barcode profiles, appear in each item's
                        // linked text.
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.RecognitionSettingsProfiles, Properties.Resources.ProfilesView_Recognition, typeof(RecognitionViewModel)));
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.OcrSettingsProfiles, Properties.Resources.ProfilesView_Recognition_OCR, typeof(OcrSettingsViewModel)));
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.OcrZoneSettingsProfiles, Properties.Resources.ProfilesView_Recognition_OCR_Zonal, typeof(OcrZoneSettingsViewModel)));
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.BarcodeSettingsProfiles, Properties.Resources.ProfilesView_Recognition_Barcode, typeof(BarcodeSettingsViewModel)));
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.BarcodeZoneSettingsProfiles, Properties.Resources.ProfilesView_Recognition_Barcode_Zonal, typeof(BarcodeZoneSettingsViewModel)));
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.IcrSettingsProfiles, Properties.Resources.ProfilesView_Recognition_ICR, typeof(IcrSettingsViewModel)));
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.OmrSettingsProfiles, Properties.Resources.ProfilesView_Recognition_OMR, typeof(OmrSettingsViewModel)));
                        break;
                    case ProfileGroups.Notifications:
                        // Outgoing mail profiles come first. They are followed by six e-mail
                        // notification lists that all open in EmailNotificationViewModel and
                        // differ only by caption and stored list.
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.OutgoingMailSettingsProfiles, Properties.Resources.ProfilesView_Notification_Outgoing, typeof(OutgoingMailSettingsViewModel)));
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.EmailNotificationSettingsErrorOtherProfiles, Properties.Resources.ProfilesView_Notification_Other_Error, typeof(EmailNotificationViewModel)));
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.EmailNotificationSettingsImportedOtherProfiles, Properties.Resources.ProfilesView_Notification_Other, typeof(EmailNotificationViewModel)));
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.EmailNotificationSettingsErrorForwardProfiles, Properties.Resources.ProfilesView_Notification_Forward_Error, typeof(EmailNotificationViewModel)));
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.EmailNotificationSettingsErrorOriginatorProfiles, Properties.Resources.ProfilesView_Notification_Reply_Error, typeof(EmailNotificationViewModel)));
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.EmailNotificationSettingsImportedForwardProfiles, Properties.Resources.ProfilesView_Notification_Forward, typeof(EmailNotificationViewModel)));
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.EmailNotificationSettingsImportedOriginatorProfiles, Properties.Resources.ProfilesView_Notification_Reply, typeof(EmailNotificationViewModel))); break;
                    case ProfileGroups.ImageCleanup:
                        // Standard and advanced cleanup profiles are separate lists with separate
                        // view model types. GenerateProfilesList scans each one for referrers with
                        // its own branch.
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.ImageCleanupSettingsProfiles, Properties.Resources.ProfilesView_Cleanup_Standard, typeof(ImageCleanupSettingsViewModel)));
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.ImageCleanupAdvancedSettingsProfiles, Properties.Resources.ProfilesView_Cleanup_Advanced, typeof(ImageCleanupAdvancedSettingsViewModel)));
                        break;
                    case ProfileGroups.Export:
                        // Export shows the general, ExtInfo, Kc and Kc authentication lists in
                        // that order. Only the ExtInfo caption is literal text.
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.ExportGeneralProfiles, Properties.Resources.ProfilesView_Export_General, typeof(GeneralSettingsViewModel)));
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.ExportExtInfoProfiles, "ExtInfo Profiles", typeof(ExtInfoExportViewModel)));
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.ExportKcProfiles, Properties.Resources.ProfilesView_Export_Kofax, typeof(KcSettingsViewModel)));
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.KcAuthenticationProfiles, Properties.Resources.ProfilesView_Export_Kofax_Authentication, typeof(KcAuthenticationViewModel)));
                        break;
                    case ProfileGroups.Completion:
                        // Processed and error completion profiles share CompletionViewModel and
                        // are told apart only by their literal captions.
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.CompletionProcessedSettingsProfiles, "Completion processed profiles", typeof(CompletionViewModel)));
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.CompletionErrorSettingsProfiles, "Completion error profiles", typeof(CompletionViewModel)));
                        break;
                    case ProfileGroups.Condition:
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.FlowConditionSettingsProfiles, Properties.Resources.ProfilesView_Condition, typeof(FlowConditionSettingsViewModel)));
                        break;
                    case ProfileGroups.Import:
                        // Import content profiles open in BaseImportSettingsViewModel.
                        profiles.AddRange(GenerateProfilesList(ProfilesCollection.ContentSettingsProfiles, Properties.Resources.ProfilesView_Content, typeof(BaseImportSettingsViewModel)));
                        break;                  
                }

                profiles.ResumeNotifications();
                // The same collection instance is returned on every read. A caller holding an
                // earlier result sees its contents replaced by the rebuild.
                return profiles;

            }
            // Assignments are ignored; the collection is always derived from the stored settings.
            set
            {
            }
        }

        /// <summary>
        /// Icon
        /// </summary>
        public override string Icon
        {
            get
            {
                // The icon is always derived from the group. The path set in the constructor and
                // any value passed to the setter are stored in the base but never returned here.
                // An unlisted group yields an empty string.
                switch (profileGroup)
                {
                    // Plugins shares the export icon.
                    case ProfileGroups.Plugins: return "/SolveRia;component/Images/a.export.png";
                    case ProfileGroups.Annotations: return "/SolveRia;component/Images/a.annotation.png";
                    case ProfileGroups.Archiving: return "/SolveRia;component/Images/a.archive.png";
                    case ProfileGroups.Compression: return "/SolveRia;component/Images/a.compression.png";
                    case ProfileGroups.Import: return "/SolveRia;component/Images/a.import.png";
                    case ProfileGroups.Conversion: return "/SolveRia;component/Images/a.convert.png";
                    case ProfileGroups.Export: return "/SolveRia;component/Images/a.export.png";
                    case ProfileGroups.Extraction: return "/SolveRia;component/Images/a.extraction.png";
                    case ProfileGroups.Validation: return "/SolveRia;component/Images/a.validation.png";
                    case ProfileGroups.FileInsertion: return "/SolveRia;component/Images/a.fileinsertion.png";
                    case ProfileGroups.Stuf: return "/SolveRia;component/Images/a.stuf.png";
                    // Mip shares the file insertion icon.
                    case ProfileGroups.Mip: return "/SolveRia;component/Images/a.fileinsertion.png";
                    case ProfileGroups.ImageCleanup: return "/SolveRia;component/Images/a.imagecleanup.png";
                    case ProfileGroups.Notifications: return "/SolveRia;component/Images/a.notification.png";
                    // Recognition shares the extraction icon.
                    case ProfileGroups.Recognition: return "/SolveRia;component/Images/a.extraction.png";
                    case ProfileGroups.Separation: return "/SolveRia;component/Images/a.separate.png";
                    case ProfileGroups.Classification: return "/SolveRia;component/Images/a.classification.png";
                    case ProfileGroups.Merging: return "/SolveRia;component/Images/a.merge.png";
                    case ProfileGroups.DupRemoval: return "/SolveRia;component/Images/a.duplicateremoval.png";
                    case ProfileGroups.Packaging: return "/SolveRia;component/Images/a.package.png";
                    case ProfileGroups.Sorting: return "/SolveRia;component/Images/a.sort.png";
                    case ProfileGroups.Removal: return "/SolveRia;component/Images/a.removal.png";
                    case ProfileGroups.ZoneRemoval: return "/SolveRia;component/Images/a.zoneremoval.png";
                    case ProfileGroups.Routing: return "/SolveRia;component/Images/a.routing.png";
                    // Scripting, Completion and Condition all use the script icon.
                    case ProfileGroups.Scripting: return "/SolveRia;component/Images/a.script.png";
                    case ProfileGroups.Completion: return "/SolveRia;component/Images/a.script.png";
                    case ProfileGroups.Condition: return "/SolveRia;component/Images/a.script.png";
                }
                return "";
            }
            set
            {
                // Stored in the base only. The getter above never returns it.
                base.Icon = value;
            }
        }

        /// <summary>
        /// Sets the currently selected profile to the clipboard
        /// </summary>
        void CopyProfile()
        {
            // An exception from storing, from the clipboard or from unstoring is shown as a popup
            // instead of propagating to the menu command.
            try
            {
                // With no selection nothing happens and no message is shown.
                if (SelectedItem != null)
                {
                    // StoreItems and UnStoreItems act on the same object that is handed to
                    // SetData, so the clipboard receives the profile while its linked items are
                    // stored.
                    var data = SelectedItem.SettingsProfile;
                    // Linked items are stored into the profile before it goes to the clipboard,
                    // and unstored in the finally block. The live profile is restored even if
                    // SetData throws.
                    data.StoreItems();
                    try
                    {
                        // The key is the profile's assembly-qualified runtime type name, so a
                        // paste only matches a selected profile of exactly the same type.
                        // CanPasteProfile looks for that same key.
                        DesignerClipboard.SetData(data.GetType().AssemblyQualifiedName, data);
                    }
                    finally
                    {
                        data.UnStoreItems();
                    }
                }
            }
            catch (Exception ex)
            {
                // This is only reached from inside the null check, so SelectedItem is set here.
                MessageHandler.SendPopupError(string.Format(Properties.Resources.Message_Error_ProfileCopy_Title, SelectedItem.ProfileName), ex.Message);
            }
        }

        /// <summary>
        /// Checks whether the clipboard holds a profile of the selected profile's type
        /// </summary>
        bool CanPasteProfile()
        {
            // Short-circuits when nothing is selected, so the clipboard is only queried when there
            // is a selection. It both enables the paste menu item and guards PasteProfile, so the
            // clipboard is checked again at paste time.
            return SelectedItem != null && DesignerClipboard.ContainsData(SelectedItem.SettingsProfile.GetType().AssemblyQualifiedName);
        }

        /// <summary>
        /// Pastes a copy of the profile that is on the clipboard to the selected profile
        /// </summary>
        void PasteProfile(RulePasteLogic logic)
        {
            // Holds the clipboard profile's original name for the error title. It stays empty if
            // the failure happens before the name is read, which gives a title with an empty name.
            string pName = "";
            try
            {
                // When nothing pasteable is found, the method skips straight to the Profiles
                // change and the reset of Global.UpdatedStoredIds below, with no message.
                if (CanPasteProfile())
                {
                    //retrieve profile from the windows clipboard
                    Type t = SelectedItem.SettingsProfile.GetType();
                    // The data is read back under the same type key and checked again with
                    // IsInstanceOfType. A clipboard entry that deserializes to another type is
                    // rejected before anything is changed.
                    if (!DesignerClipboard.TryGetData(t.AssemblyQualifiedName, out SettingsProfile data) || !t.IsInstanceOfType(data))
                        throw new InvalidOperationException("Clipboard data does not contain a valid '" + t.Name + "' profile");

                    //avoid profiles with same name
                    int i = 1;
                    string name = data.Name;
                    // Captured before any suffix is added, so an error title shows the name as
                    // copied, for example "Scan" rather than "Scan_2".
                    pName = name;
                    // Names are compared without case. The suffix is always added to the original
                    // name, not stacked. For example, with "Scan" and "Scan_1" present, the copy
                    // becomes "Scan_2".
                    while (SelectedItem.Profiles.Any(p => p.Name.ToLower().Equals(name.ToLower())))
                    {
                        // i is post-incremented, so the first candidate is "_1" and each taken
                        // candidate moves to the next number. Uniqueness is checked only against
                        // the selected profile's stored list, the same list the copy is later
                        // appended to.
                        name = data.Name + "_" + i++;
                    }
                    // The name is assigned only after a free one is found, so the loop above
                    // always tests candidates built from the clipboard name.
                    data.Name = name;
                    // A fresh id keeps the copy from colliding with the original. Links still
                    // pointing at the original id are then handled by the chosen paste logic.
                    data.Id = Guid.NewGuid();
                    //if the copied profile had linked ids to the bottom layer, unstore them 
                    Global.UpdatedStoredIds = new Dictionary<Guid, Guid>();
                    // Stored links are resolved using the paste logic before unstoring. Overwrite,
                    // duplicate and keep each differ in whether linked items are recreated or
                    // still point at the originals.
                    data.UpdateFromStored(logic);
                    // UnStoreItems comes after UpdateFromStored, mirroring the StoreItems before
                    // SetData in CopyProfile. Global.UpdatedStoredIds is created empty just before
                    // this sequence and cleared after the whole paste.
                    data.UnStoreItems();
                    //create a profileviewmodel of the data that is on the clipboard
                    var profileVm = new ProfileViewModel(data, SelectedItem.ProfileType, "", SelectedItem.Profiles, SelectedItem.ViewModelType,
                        () =>
                        {
                            //the changes themselves are not recognized as events, but the change in count is
                            OnPropertyChanged(nameof(Profiles));
                        }, 
                        this);
                    // The field is used rather than the property, so the collection is not rebuilt
                    // first. The Add goes through Profiles_CollectionChanged, which appends the
                    // profile to the stored list.
                    profiles.Add(profileVm);
                    //refresh the options of the linker profiles
                    foreach (var item in LocatorsCollectionViewModel.Instance.TreeViewItems)
                    {
                        // These refreshes run after the Add has appended the copy to its stored
                        // list, so the linker trees re-read a list that already holds the new
                        // profile.
                        item.RefreshCollection();
                    }
                    foreach (var item in DatabasesCollectionViewModel.Instance.TreeViewItems)
                    {
                        item.RefreshCollection();
                    }
                    foreach (var item in ValidationRulesCollectionViewModel.Instance.TreeViewItems)
                    {
                        item.RefreshCollection();
                    }
                    foreach (var item in FieldFormattersCollectionViewModel.Instance.TreeViewItems)
                    {
                        item.RefreshCollection();
                    }
                    foreach (var item in ProjectsCollectionViewModel.Instance.TreeViewItems)
                    {
                        item.RefreshCollection();
                    }
                    // Ids across all settings are brought in line only after every tree has been
                    // refreshed.
                    CEBaseSettings.UpdateAllIds(logic);
                    // The message uses the final name, including any numeric suffix.
                    MessageHandler.SendMessage($"Profile '{data.Name}' pasted as copy");
                }
            }
            catch (Exception ex)
            {
                // A failure in any step skips the rest of the try block. For example, if
                // UpdateFromStored throws, the copy is never added to the list and the id update
                // across all settings does not run.
                MessageHandler.SendPopupError(string.Format(Properties.Resources.Message_Error_ProfilePaste_Title, pName), ex.Message);
            }
            // Raised even after an error, so the view rebuilds from whatever state the stored
            // lists are in.
            OnPropertyChanged(nameof(Profiles));
            // Cleared after the catch, so the shared dictionary does not outlive a paste, whether
            // it succeeded, failed or was skipped.
            Global.UpdatedStoredIds = null;
        }

        /// <summary>
        /// Removes the selected profile
        /// </summary>
        void RemoveProfile()
        {
            // Does nothing without a selection. No IsDefault or LinkedTo check is made here,
            // because those conditions are part of the REMOVE menu item's enabled state.
            if (SelectedItem != null)
            {
                // Read before the Remove, because the message is built after the view model has
                // left the collection.
                string profileName = SelectedItem.ProfileName;
                // The Remove goes through Profiles_CollectionChanged, which deletes the profile
                // from its stored list and drops any script document.
                profiles.Remove(SelectedItem);
                MessageHandler.SendMessage($"Profile '{profileName}' Removed");
                // Raised so bindings re-read Profiles, which rebuilds the list from stored lists
                // that no longer contain the profile.
                OnPropertyChanged(nameof(Profiles));
            }
        }

        /// <summary>
        /// Generate an observable collection of profileviewmodels out of a list of either built in or user generated profiles
        /// </summary>
        /// <param name="profiles">List of profiles to be put into the viewmodel</param>
        /// <param name="typeDesc">Description of the profile types</param>
        /// <param name="vmType">View model that belongs to the profiles</param>
        protected RadObservableCollection<ProfileViewModel> GenerateProfilesList(List<SettingsProfile> profiles, string typeDesc, Type vmType, string pluginName = null)
        {
            // Once set, this stays true for the rest of the list. Since every list holds a single
            // profile type, all its items are treated alike.
            bool relatedSetting = false;

            // This collection has no CollectionChanged handler, so the Adds below touch no stored
            // list. Profiles copies the result into the main collection with AddRange while its
            // notifications are suspended.
            RadObservableCollection<ProfileViewModel> profilesList = new RadObservableCollection<ProfileViewModel>();
            profilesList.SuspendNotifications();
            string linkedTo = "";
            // An empty input list skips the loop entirely, so profiles[0] is never read and an
            // empty collection is returned.
            foreach (SettingsProfile p in profiles)
            {
                // Reset for each profile so linked names never carry over from the previous
                // profile.
                linkedTo = "";
                //account profiles
                if (profiles[0] is IAuthenticationSettings)
                {
                    // Account profiles are referenced from export activities, not by activity id.
                    // The generic workflow scan at the end is therefore skipped for them.
                    relatedSetting = true;
                    // Entries are joined with " ; " and the first entry gets no separator, so
                    // references from workflows A and B give "A ; B". Each matching activity
                    // appends its workflow's name, so a workflow with two matching export
                    // activities is named twice.
                    foreach (Workflow wf in ProfilesCollection.WorkflowProfiles)
                        foreach (IActivityContainer a in wf.Activities.Where(a => a.ActivitySettings is IExportSettings && (a.ActivitySettings as IExportSettings).AuthenticationSettingsId.Equals(p.Id)))
                            linkedTo += (linkedTo.Equals("") ? "" : " ; ") + wf.Name;
                }
                //outgoingmail profiles
                if (profiles[0] is CEActMailNotification.Settings.OutgoingMailSettings)
                {
                    // Six notification lists are checked in a fixed order: error originator, error
                    // forward, error other, then imported originator, forward and other. This
                    // fixes the order of names in the text.
                    relatedSetting = true;
                    foreach (CEActMailNotification.Settings.EmailNotificationSettings profile in ProfilesCollection.EmailNotificationSettingsErrorOriginatorProfiles)
                        linkedTo += profile.OutgoingMailSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + profile.Name : "";
                    foreach (CEActMailNotification.Settings.EmailNotificationSettings profile in ProfilesCollection.EmailNotificationSettingsErrorForwardProfiles)
                        linkedTo += profile.OutgoingMailSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + profile.Name : "";
                    foreach (CEActMailNotification.Settings.EmailNotificationSettings profile in ProfilesCollection.EmailNotificationSettingsErrorOtherProfiles)
                        linkedTo += profile.OutgoingMailSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + profile.Name : "";
                    foreach (CEActMailNotification.Settings.EmailNotificationSettings profile in ProfilesCollection.EmailNotificationSettingsImportedOriginatorProfiles)
                        linkedTo += profile.OutgoingMailSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + profile.Name : "";
                    foreach (CEActMailNotification.Settings.EmailNotificationSettings profile in ProfilesCollection.EmailNotificationSettingsImportedForwardProfiles)
                        linkedTo += profile.OutgoingMailSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + profile.Name : "";
                    foreach (CEActMailNotification.Settings.EmailNotificationSettings profile in ProfilesCollection.EmailNotificationSettingsImportedOtherProfiles)
                        linkedTo += profile.OutgoingMailSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + profile.Name : "";
                    // The main error handling settings can also point at an outgoing mail profile.
                    // That use is listed under a resource caption instead of a profile name.
                    linkedTo += CEBaseSettings.MainErrorHandlingSettings.OutgoingMailSettingsErrorId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + Properties.Resources.Message_Error_MainHandling : "";
                }
                //ocr settings profiles
                if (profiles[0] is OcrSettings)
                {
                    // Referrers are prefixed with a tag naming their kind. An OCR profile used by
                    // a locator A and a recognition profile B reads "[Loc]A ; [RecogProfile]B".
                    relatedSetting = true;
                    foreach (CEActRecognition.Settings.PdfExportSettings profile in ProfilesCollection.PdfExportSettingsProfiles)
                        linkedTo += profile.PdfExportTypeSettings.OcrSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + "[PdfExport]" + profile.Name : "";
                    foreach (FormatLocator profile in LocatorsCollection.FormatLocators)
                        linkedTo += profile.OcrSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + "[Loc]" + profile.Name : "";
                    foreach (RecognitionSettings profile in ProfilesCollection.RecognitionSettingsProfiles)
                        linkedTo += profile.OcrSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + "[RecogProfile]" + profile.Name : "";
                    foreach (BarcodeSettings profile in ProfilesCollection.BarcodeSettingsProfiles)
                        linkedTo += profile.IncludedOcrSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + "[BCProfile]" + profile.Name : "";
                }
                //barcode settings profiles
                if (profiles[0] is BarcodeSettings)
                {
                    // This branch leaves relatedSetting false, so the workflow scan at the end
                    // still runs and any workflow names follow the locator and profile entries.
                    // The ICR, OMR, zonal, zone removal, ExtInfo, validation and completion
                    // branches behave the same way.
                    foreach (BarcodeLocator profile in LocatorsCollection.BarcodeLocators)
                        linkedTo += profile.BarcodeSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + "[Loc]" + profile.Name : "";
                    foreach (OcrSettings profile in ProfilesCollection.OcrSettingsProfiles)
                        linkedTo += profile.IncludedBarcodeSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + "[OcrProfile]" + profile.Name : "";
                    foreach (RecognitionSettings profile in ProfilesCollection.RecognitionSettingsProfiles)
                        linkedTo += profile.BarcodeSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + "[RecogProfile]" + profile.Name : "";
                }
                // Any stops at the first matching field, so a zone locator is named once even when
                // several of its text fields use the same ICR profile.
                if (profiles[0] is IcrSettings)
                {
                    foreach (ZoneLocator profile in LocatorsCollection.ZoneLocators)
                        if (profile.Fields.Any(q => q is ZoneLocatorTextField field && field.IcrSettingsId.Equals(p.Id)))
                            linkedTo += (linkedTo.Equals("") ? "" : " ; ") + "[Loc]" + profile.Name;
                }
                // Only OMR fields carry the id. Other field kinds fail the pattern match and are
                // skipped.
                if (profiles[0] is CEActRecognition.Settings.OmrSettings)
                {
                    foreach (ZoneLocator profile in LocatorsCollection.ZoneLocators)
                        if (profile.Fields.Any(q => q is ZoneLocatorOmrField field && field.OmrSettingsId.Equals(p.Id)))
                            linkedTo += (linkedTo.Equals("") ? "" : " ; ") + "[Loc]" + profile.Name;
                }
                // A zonal OCR profile counts as used through either a text field or a registration
                // field in Fields. As with ICR, Any keeps each locator to one entry.
                if (profiles[0] is OcrZoneSettings)
                {
                    foreach (ZoneLocator profile in LocatorsCollection.ZoneLocators)
                        if (profile.Fields.Any(q => (q is ZoneLocatorTextField field && field.OcrZoneSettingsId.Equals(p.Id)) || 
                                (q is ZoneLocatorRegField reg && reg.OcrZoneSettingsId.Equals(p.Id))))
                            linkedTo += (linkedTo.Equals("") ? "" : " ; ") + "[Loc]" + profile.Name;
                }
                // Zonal barcode profiles are matched only through barcode fields of zone locators.
                if (profiles[0] is BarcodeZoneSettings)
                {
                    foreach (ZoneLocator profile in LocatorsCollection.ZoneLocators)
                        if (profile.Fields.Any(q => q is ZoneLocatorBarcodeField field && field.BarcodeZoneSettingsId.Equals(p.Id)))
                            linkedTo += (linkedTo.Equals("") ? "" : " ; ") + "[Loc]" + profile.Name;
                }
                // A convert profile without active type settings yields null through ?., which
                // fails the == true test and counts as not linked. Names in this branch carry no
                // tag prefix.
                if (profiles[0] is CleanupSettings)
                {
                    relatedSetting = true;
                    foreach (CEActFileConverter.Settings.ConvertSettings profile in ProfilesCollection.ConvertSettingsProfiles)
                        linkedTo += profile.GeneralSettings.ActiveTypeSettings?.ImageCleanupSettingsId.Equals(p.Id) == true ? (linkedTo.Equals("") ? "" : " ; ") + profile.Name : "";
                    foreach (OcrSettings profile in ProfilesCollection.OcrSettingsProfiles)
                        linkedTo += profile.ImageCleanupSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + profile.Name : "";
                    foreach (BarcodeSettings profile in ProfilesCollection.BarcodeSettingsProfiles)
                        linkedTo += profile.ImageCleanupSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + profile.Name : "";
                }
                // Only recognition profiles get a tag here. OCR, barcode, ICR and OMR referrers
                // appear by bare name.
                if (profiles[0] is CleanupAdvancedSettings)
                {
                    relatedSetting = true;
                    foreach (OcrSettings profile in ProfilesCollection.OcrSettingsProfiles)
                        linkedTo += profile.ImageCleanupAdvancedSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + profile.Name : "";
                    foreach (BarcodeSettings profile in ProfilesCollection.BarcodeSettingsProfiles)
                        linkedTo += profile.ImageCleanupAdvancedSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + profile.Name : "";
                    foreach (IcrSettings profile in ProfilesCollection.IcrSettingsProfiles)
                        linkedTo += profile.ImageCleanupAdvancedSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + profile.Name : "";
                    foreach (CEActRecognition.Settings.OmrSettings profile in ProfilesCollection.OmrSettingsProfiles)
                        linkedTo += profile.ImageCleanupAdvancedSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + profile.Name : "";
                    foreach (RecognitionSettings profile in ProfilesCollection.RecognitionSettingsProfiles)
                        linkedTo += profile.ImageCleanupAdvancedSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + "[RecogProfile]" + profile.Name : "";
                }
                // Zone removal profiles are listed as used only by recognition profiles, tagged
                // [RecogProfile].
                if (profiles[0] is ZoneRemovalSettings)
                {
                    foreach (RecognitionSettings profile in ProfilesCollection.RecognitionSettingsProfiles)
                        linkedTo += profile.ZoneRemovalSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + "[RecogProfile]" + profile.Name : "";
                }
                // ExtInfo export profiles are matched through the XlsExportSettingsId of zone
                // selection profiles, tagged [ZoneSelection].
                if (profiles[0] is ExtInfoExportSettings)
                {
                    foreach (CEActZoneSelection.Settings.ZoneSelectionSettings profile in ProfilesCollection.ZoneSelectionSettingsProfiles)
                        linkedTo += profile.XlsExportSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + "[ZoneSelection]" + profile.Name : "";
                }
                //compression profiles
                if (profiles[0] is CEActRecognition.Settings.PdfExportSettings)
                {
                    relatedSetting = true;
                    foreach (CEActFileConverter.Settings.ConvertSettings profile in ProfilesCollection.ConvertSettingsProfiles)
                        linkedTo += profile.GeneralSettings.ActiveTypeSettings is CEActFileConverter.Settings.PdfSettings && (profile.GeneralSettings.ActiveTypeSettings as CEActFileConverter.Settings.PdfSettings).CompressionSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + profile.Name : "";
                    // Recognition profiles that point at this PDF export profile are tagged
                    // [RecogProfile].
                    foreach (RecognitionSettings profile in ProfilesCollection.RecognitionSettingsProfiles)
                        linkedTo += profile.PdfExportSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + "[RecogProfile]" + profile.Name : "";
                }
                if (profiles[0] is CEActFileConverter.Settings.TifCompressionSettings)
                {
                    relatedSetting = true;
                    foreach (CEActFileConverter.Settings.ConvertSettings profile in ProfilesCollection.ConvertSettingsProfiles)
                        linkedTo += profile.GeneralSettings.ActiveTypeSettings is CEActFileConverter.Settings.TifSettings && (profile.GeneralSettings.ActiveTypeSettings as CEActFileConverter.Settings.TifSettings).CompressionSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + profile.Name : "";
                }
                if (profiles[0] is CEActFileConverter.Settings.JpegCompressionSettings)
                {
                    relatedSetting = true;
                    foreach (CEActFileConverter.Settings.ConvertSettings profile in ProfilesCollection.ConvertSettingsProfiles)
                        linkedTo += profile.GeneralSettings.ActiveTypeSettings is CEActFileConverter.Settings.JpegSettings && (profile.GeneralSettings.ActiveTypeSettings as CEActFileConverter.Settings.JpegSettings).CompressionSettingsId.Equals(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + profile.Name : "";
                }
                // HasProfileId on each validation profile decides the match, and hits are tagged
                // [SUB].
                if (profiles[0] is ValidationSettings)
                {
                    foreach (var profile in ProfilesCollection.ValidationSettingsProfiles)
                        linkedTo += profile.HasProfileId(p.Id) ? (linkedTo.Equals("") ? "" : " ; ") + "[SUB]" + profile.Name : "";
                }
                // Accounts are compared with Guid == rather than Equals. Both give value equality
                // for Guid.
                if (profiles[0] is CEActStuf.Settings.StufImportSettings)
                {
                    relatedSetting = true;
                    foreach (var profile in CEBaseSettings.AccountList)
                        linkedTo += profile.StufImportSettingsId == p.Id ? (linkedTo.Equals("") ? "" : " ; ") + "[ACC]" + profile.Name : "";
                }
                // Each matching activity in an account's rules flow appends that account's name,
                // so one account with two matching activities is listed twice.
                if (profiles[0] is CompletionSettings)
                {
                    foreach (var profile in CEBaseSettings.AccountList)
                    {
                        foreach (var activity in profile.Rulesflow.Activities)
                            linkedTo += activity.ActivitySettingsId == p.Id ? (linkedTo.Equals("") ? "" : " ; ") + "[RulesFlow]" + profile.Name : "";
                    }
                }
                // Fallback for profiles used directly as activity settings in workflows.
                if (!relatedSetting)
                    foreach (Workflow profile in ProfilesCollection.WorkflowProfiles)
                        foreach (IActivityContainer a in profile.Activities.Where(a => a.ActivitySettingsId.Equals(p.Id)))
                            linkedTo += (linkedTo.Equals("") ? "" : " ; ") + profile.Name;

                // The callback raises a Profiles change after an edit. Edits inside a profile
                // raise no collection event themselves, so this forces the list to be rebuilt.
                profilesList.Add(new ProfileViewModel(p, typeDesc, linkedTo, profiles, vmType,
                    () =>
                    {
                        //the changes themselves are not recognized as events, but the change in count is
                        OnPropertyChanged(nameof(Profiles));
                    }, 
                    this));
            }
            // In Profiles only the contents of the returned list are used, copied in with
            // AddRange.
            profilesList.ResumeNotifications();
            return profilesList;
        }

        /// <summary>
        /// Points every reference to the selected profile at the profile with newId instead. The
        /// selected profile itself is not removed. Default profiles holding a reference are left
        /// unchanged wherever the IsDefault filter applies, while locators and accounts are always
        /// updated. Each query is copied with ToList before ids are assigned.
        /// </summary>
        private void ReplaceProfile(Guid newId)
        {
            // A null SelectedItem throws here. The REPLACEBY sub-items are only built when
            // something is selected.
            var oldId = SelectedItem.Id;
            // pType is compared with Equals against exact types, so only a profile of exactly one
            // listed type takes a type branch. The workflow and main error handling steps apply to
            // every type.
            var pType = SelectedItem.SettingsProfile.GetType();
            //replace the old id with the new across the board
            //the workflows
            foreach (Workflow wf in ProfilesCollection.WorkflowProfiles)
                foreach (var a in wf.Activities)
                {
                    // Workflow activity ids are rewritten for every profile type and without an
                    // IsDefault filter.
                    if (a.ActivitySettingsId.Equals(oldId))
                        a.ActivitySettingsId = newId;
                    // Account links of export activities are rewritten in the same pass over each
                    // activity.
                    if (a.ActivitySettings is IExportSettings e && e.AuthenticationSettingsId.Equals(oldId))
                        e.AuthenticationSettingsId = newId;
                }
            if (pType.Equals(typeof(CEActMailNotification.Settings.OutgoingMailSettings)))
            {
                // Default notification profiles keep pointing at the old outgoing mail profile.
                // All six lists are handled the same way.
                foreach (var profile in ProfilesCollection.EmailNotificationSettingsErrorForwardProfiles.Where(p => (p as CEActMailNotification.Settings.EmailNotificationSettings).OutgoingMailSettingsId.Equals(oldId) && !p.IsDefault).ToList())
                    (profile as CEActMailNotification.Settings.EmailNotificationSettings).OutgoingMailSettingsId = newId;
                foreach (var profile in ProfilesCollection.EmailNotificationSettingsErrorOriginatorProfiles.Where(p => (p as CEActMailNotification.Settings.EmailNotificationSettings).OutgoingMailSettingsId.Equals(oldId) && !p.IsDefault).ToList())
                    (profile as CEActMailNotification.Settings.EmailNotificationSettings).OutgoingMailSettingsId = newId;
                foreach (var profile in ProfilesCollection.EmailNotificationSettingsErrorOtherProfiles.Where(p => (p as CEActMailNotification.Settings.EmailNotificationSettings).OutgoingMailSettingsId.Equals(oldId) && !p.IsDefault).ToList())
                    (profile as CEActMailNotification.Settings.EmailNotificationSettings).OutgoingMailSettingsId = newId;
                foreach (var profile in ProfilesCollection.EmailNotificationSettingsImportedForwardProfiles.Where(p => (p as CEActMailNotification.Settings.EmailNotificationSettings).OutgoingMailSettingsId.Equals(oldId) && !p.IsDefault).ToList())
                    (profile as CEActMailNotification.Settings.EmailNotificationSettings).OutgoingMailSettingsId = newId;
                foreach (var profile in ProfilesCollection.EmailNotificationSettingsImportedOriginatorProfiles.Where(p => (p as CEActMailNotification.Settings.EmailNotificationSettings).OutgoingMailSettingsId.Equals(oldId) && !p.IsDefault).ToList())
                    (profile as CEActMailNotification.Settings.EmailNotificationSettings).OutgoingMailSettingsId = newId;
                foreach (var profile in ProfilesCollection.EmailNotificationSettingsImportedOtherProfiles.Where(p => (p as CEActMailNotification.Settings.EmailNotificationSettings).OutgoingMailSettingsId.Equals(oldId) && !p.IsDefault).ToList())
                    (profile as CEActMailNotification.Settings.EmailNotificationSettings).OutgoingMailSettingsId = newId;
            }
            // This is checked for every type. It only changes when the main error handling
            // settings held the old id.
            if (CEBaseSettings.MainErrorHandlingSettings.OutgoingMailSettingsErrorId.Equals(oldId))
                CEBaseSettings.MainErrorHandlingSettings.OutgoingMailSettingsErrorId = newId;
            // The PDF export, recognition and barcode lists skip default profiles, while format
            // locators are updated without that filter.
            if (pType.Equals(typeof(OcrSettings)))
            {
                foreach (var profile in ProfilesCollection.PdfExportSettingsProfiles.Where(p => (p as CEActRecognition.Settings.PdfExportSettings).PdfExportTypeSettings.OcrSettingsId.Equals(oldId) && !p.IsDefault).ToList())
                    (profile as CEActRecognition.Settings.PdfExportSettings).PdfExportTypeSettings.OcrSettingsId = newId;
                // Format locators have no default flag and are always updated.
                foreach (var profile in LocatorsCollection.FormatLocators.Where(p => (p as VeltaRio.Settings.ExtractionTypes.FormatLocator).OcrSettingsId.Equals(oldId)).ToList())
                    (profile as VeltaRio.Settings.ExtractionTypes.FormatLocator).OcrSettingsId = newId;
                foreach (var profile in ProfilesCollection.RecognitionSettingsProfiles.Where(p => (p as CEActRecognition.Settings.RecognitionSettings).OcrSettingsId.Equals(oldId) && !p.IsDefault).ToList())
                    (profile as CEActRecognition.Settings.RecognitionSettings).OcrSettingsId = newId;
                // Barcode profiles are matched on IncludedOcrSettingsId, the same field
                // GenerateProfilesList reads for its [BCProfile] entries.
                foreach (var profile in ProfilesCollection.BarcodeSettingsProfiles.Where(p => (p as CEActRecognition.Settings.BarcodeSettings).IncludedOcrSettingsId.Equals(oldId) && !p.IsDefault).ToList())
                    (profile as CEActRecognition.Settings.BarcodeSettings).IncludedOcrSettingsId = newId;
            }
            if (pType.Equals(typeof(CEActRecognition.Settings.BarcodeSettings)))
            {
                // Barcode locators have no default filter and are always updated, while OCR
                // profiles that include the barcode profile skip defaults.
                foreach (var profile in LocatorsCollection.BarcodeLocators.Where(p => (p as VeltaRio.Settings.ExtractionTypes.BarcodeLocator).BarcodeSettingsId.Equals(oldId)).ToList())
                    (profile as VeltaRio.Settings.ExtractionTypes.BarcodeLocator).BarcodeSettingsId = newId;
                foreach (var profile in ProfilesCollection.OcrSettingsProfiles.Where(p => (p as CEActRecognition.Settings.OcrSettings).IncludedBarcodeSettingsId.Equals(oldId) && !p.IsDefault).ToList())
                    (profile as CEActRecognition.Settings.OcrSettings).IncludedBarcodeSettingsId = newId;
            }
            if (pType.Equals(typeof(CEActRecognition.Settings.IcrSettings)))
            {
                // Only text fields carry an ICR id, so other field types are filtered out before
                // the cast.
                foreach (ZoneLocator profile in LocatorsCollection.ZoneLocators)
                    foreach (var item in profile.Fields.Where(p => p.Type == ZoneLocatorFieldTypes.Text && (p as ZoneLocatorTextField).IcrSettingsId.Equals(oldId)).ToList())
                        (item as ZoneLocatorTextField).IcrSettingsId = newId;
            }
            // OMR fields are picked by their Type value before the cast, in the same way as the
            // ICR text fields above.
            if (pType.Equals(typeof(CEActRecognition.Settings.OmrSettings)))
            {
                foreach (ZoneLocator profile in LocatorsCollection.ZoneLocators)
                    foreach (var item in profile.Fields.Where(p => p.Type == ZoneLocatorFieldTypes.OMR && (p as ZoneLocatorOmrField).OmrSettingsId.Equals(oldId)).ToList())
                        (item as ZoneLocatorOmrField).OmrSettingsId = newId;
            }
            if (pType.Equals(typeof(OcrZoneSettings)))
            {
                // Zonal OCR ids live both in registration fields and in text fields. Both are
                // rewritten.
                foreach (ZoneLocator profile in LocatorsCollection.ZoneLocators)
                {
                    foreach (var item in profile.RegistrationFields.Where(p => (p as ZoneLocatorRegField).OcrZoneSettingsId.Equals(oldId)).ToList())
                        (item as ZoneLocatorRegField).OcrZoneSettingsId = newId;
                    foreach (var item in profile.Fields.Where(p => p.Type == ZoneLocatorFieldTypes.Text && (p as ZoneLocatorTextField).OcrZoneSettingsId.Equals(oldId)).ToList())
                        (item as ZoneLocatorTextField).OcrZoneSettingsId = newId;
                }
            }
            if (pType.Equals(typeof(CEActImageCleanup.Settings.CleanupSettings)))
            {
                // A convert profile whose active type settings are null fails the == true test, so
                // the assignment on the next line never meets a null.
                foreach (var profile in ProfilesCollection.ConvertSettingsProfiles.Where(p => (p as CEActFileConverter.Settings.ConvertSettings).GeneralSettings.ActiveTypeSettings?.ImageCleanupSettingsId.Equals(oldId) == true && !p.IsDefault).ToList())
                    (profile as CEActFileConverter.Settings.ConvertSettings).GeneralSettings.ActiveTypeSettings.ImageCleanupSettingsId = newId;
                foreach (var profile in ProfilesCollection.ConvertSettingsProfiles.Where(p => (p as CEActFileConverter.Settings.ConvertSettings).GeneralSettings.ActiveTypeSettings?.ImageCleanupSettingsId.Equals(oldId) == true && !p.IsDefault).ToList())
                    (profile as CEActFileConverter.Settings.ConvertSettings).GeneralSettings.ActiveTypeSettings.ImageCleanupSettingsId = newId;
                foreach (var profile in ProfilesCollection.ConvertSettingsProfiles.Where(p => (p as CEActFileConverter.Settings.ConvertSettings).GeneralSettings.ActiveTypeSettings?.ImageCleanupSettingsId.Equals(oldId) == true && !p.IsDefault).ToList())
                    (profile as CEActFileConverter.Settings.ConvertSettings).GeneralSettings.ActiveTypeSettings.ImageCleanupSettingsId = newId;
                foreach (var profile in ProfilesCollection.OcrSettingsProfiles.Where(p => (p as OcrSettings).ImageCleanupSettingsId.Equals(oldId) && !p.IsDefault).ToList())
                    (profile as OcrSettings).ImageCleanupSettingsId = newId;
                foreach (var profile in ProfilesCollection.BarcodeSettingsProfiles.Where(p => (p as BarcodeSettings).ImageCleanupSettingsId.Equals(oldId) && !p.IsDefault).ToList())
                    (profile as BarcodeSettings).ImageCleanupSettingsId = newId;
            }
            // OCR, barcode, ICR and OMR profiles are rewritten here, and each list skips defaults.
            if (pType.Equals(typeof(CEActImageCleanup.Settings.CleanupAdvancedSettings)))
            {
                foreach (var profile in ProfilesCollection.OcrSettingsProfiles.Where(p => (p as OcrSettings).ImageCleanupAdvancedSettingsId.Equals(oldId) && !p.IsDefault).ToList())
                    (profile as OcrSettings).ImageCleanupAdvancedSettingsId = newId;
                foreach (var profile in ProfilesCollection.BarcodeSettingsProfiles.Where(p => (p as BarcodeSettings).ImageCleanupAdvancedSettingsId.Equals(oldId) && !p.IsDefault).ToList())
                    (profile as BarcodeSettings).ImageCleanupAdvancedSettingsId = newId;
                foreach (var profile in ProfilesCollection.IcrSettingsProfiles.Where(p => (p as IcrSettings).ImageCleanupAdvancedSettingsId.Equals(oldId) && !p.IsDefault).ToList())
                    (profile as IcrSettings).ImageCleanupAdvancedSettingsId = newId;
                foreach (var profile in ProfilesCollection.OmrSettingsProfiles.Where(p => (p as CEActRecognition.Settings.OmrSettings).ImageCleanupAdvancedSettingsId.Equals(oldId) && !p.IsDefault).ToList())
                    (profile as CEActRecognition.Settings.OmrSettings).ImageCleanupAdvancedSettingsId = newId;
            }
            // Recognition profiles are the only holders of a zone removal id rewritten here, and
            // defaults are skipped.
            if (pType.Equals(typeof(CEActZoneRemoval.Settings.ZoneRemovalSettings)))
            {
                foreach (var profile in ProfilesCollection.RecognitionSettingsProfiles.Where(p => (p as RecognitionSettings).ZoneRemovalSettingsId.Equals(oldId) && !p.IsDefault).ToList())
                    (profile as RecognitionSettings).ZoneRemovalSettingsId = newId;
            }
            // The XlsExportSettingsId of zone selection profiles is the only reference rewritten
            // for ExtInfo export profiles.
            if (pType.Equals(typeof(CEActExtInfoExport.Settings.ExtInfoExportSettings)))
            {
                foreach (var profile in ProfilesCollection.ZoneSelectionSettingsProfiles.Where(p => (p as CEActZoneSelection.Settings.ZoneSelectionSettings).XlsExportSettingsId.Equals(oldId) && !p.IsDefault).ToList())
                    (profile as CEActZoneSelection.Settings.ZoneSelectionSettings).XlsExportSettingsId = newId;
            }
            if (pType.Equals(typeof(CEActRecognition.Settings.PdfExportSettings)))
            {
                // Compression ids are rewritten whatever the active type of the convert profile
                // is, as long as the stored id matches.
                foreach (var profile in ProfilesCollection.ConvertSettingsProfiles.Where(p => (p as CEActFileConverter.Settings.ConvertSettings).GeneralSettings.ActiveTypeSettings?.CompressionSettingsId.Equals(oldId) == true && !p.IsDefault).ToList())
                    (profile as CEActFileConverter.Settings.ConvertSettings).GeneralSettings.ActiveTypeSettings.CompressionSettingsId = newId;
                // Recognition profiles that point at the PDF export profile are rewritten as well,
                // skipping defaults.
                foreach (var profile in ProfilesCollection.RecognitionSettingsProfiles.Where(p => (p as RecognitionSettings).PdfExportSettingsId.Equals(oldId) && !p.IsDefault).ToList())
                    (profile as RecognitionSettings).PdfExportSettingsId = newId;
            }
            // Same filter as the PDF branch: any active type settings holding the old compression
            // id, with defaults excluded.
            if (pType.Equals(typeof(CEActFileConverter.Settings.TifCompressionSettings)))
            {
                foreach (var profile in ProfilesCollection.ConvertSettingsProfiles.Where(p => (p as CEActFileConverter.Settings.ConvertSettings).GeneralSettings.ActiveTypeSettings?.CompressionSettingsId.Equals(oldId) == true && !p.IsDefault).ToList())
                    (profile as CEActFileConverter.Settings.ConvertSettings).GeneralSettings.ActiveTypeSettings.CompressionSettingsId = newId;
            }
            if (pType.Equals(typeof(CEActFileConverter.Settings.JpegCompressionSettings)))
            {
                foreach (var profile in ProfilesCollection.ConvertSettingsProfiles.Where(p => (p as CEActFileConverter.Settings.ConvertSettings).GeneralSettings.ActiveTypeSettings?.CompressionSettingsId.Equals(oldId) == true && !p.IsDefault).ToList())
                    (profile as CEActFileConverter.Settings.ConvertSettings).GeneralSettings.ActiveTypeSettings.CompressionSettingsId = newId;
            }
            if (pType.Equals(typeof(CEActValidation.Settings.ValidationSettings)))
            {
                // Validation profiles replace nested ids themselves, including in default
                // profiles.
                ProfilesCollection.ValidationSettingsProfiles.ForEach(p => (p as ValidationSettings).ReplaceProfileId(oldId, newId));
            }
            // Accounts have no default filter, so every account holding the old id is updated.
            if (pType.Equals(typeof(CEActStuf.Settings.StufImportSettings)))
            {
                foreach (var profile in CEBaseSettings.AccountList)
                {
                    if (profile.StufImportSettingsId == oldId)
                        profile.StufImportSettingsId = newId;
                }
            }
            // Each account's rules flow activities are scanned, and every matching activity id is
            // replaced.
            if (pType.Equals(typeof(CompletionSettings)))
            {
                foreach (var profile in CEBaseSettings.AccountList)
                {
                    foreach (var activity in profile.Rulesflow.Activities)
                    {
                        if (activity.ActivitySettingsId == oldId)
                            activity.ActivitySettingsId = newId;
                    }
                }
            }
            // The rebuild recomputes LinkedTo. The replaced profile then shows as unused and can
            // be removed.
            OnPropertyChanged(nameof(Profiles));
        }

        /// <summary>
        /// Compose the different options to be shown in the contextmenu
        /// </summary>
        public override void ComposeContextMenu()
        {
            // Cleared first, so each run rebuilds the menu from scratch for the current selection.
            ContextMenuItems.Clear();
            // Script view models can only be edited in advanced mode.
            ContextMenuItems.Add(new ContextMenuItem("EDIT", Properties.Resources.ContextMenu_Edit, RunContextCommand, SelectedItem != null && (!(SelectedItem is IScriptViewModel) || MainSettings.IsAdvancedMode), "/SolveRia;component/Images/a.edit.png"));
            ContextMenuItems.Add(new ContextMenuItem(true));
            // Remove is only offered for non-default, unreferenced profiles. Script view models
            // also require advanced mode.
            ContextMenuItems.Add(new ContextMenuItem("REMOVE", Resources.ContextMenu_Remove, RunContextCommand, SelectedItem != null && !selectedItem.IsDefault && selectedItem.LinkedTo.Length == 0 && (!(SelectedItem is IScriptViewModel) || MainSettings.IsAdvancedMode), "/SolveRia;component/Images/a.cancel.png"));
            ContextMenuItems.Add(new ContextMenuItem(true));
            // Plugin settings get no copy or paste items. With nothing selected, the items are
            // shown but disabled.
            if (SelectedItem == null || SelectedItem.SettingsProfile is IActivityPluginSettings == false)//No copy support for plugins
            {
                // Copy needs a selected, non-default profile and advanced mode.
                ContextMenuItems.Add(new ContextMenuItem("COPY", Properties.Resources.ContextMenu_Copy, RunContextCommand, SelectedItem != null && !SelectedItem.IsDefault && MainSettings.IsAdvancedMode, "/SolveRia;component/Images/a.copy.png"));
                // The enabled state is taken from the clipboard when the menu is composed. A
                // profile copied after that is only seen once the menu is composed again.
                ContextMenuItem item = new ContextMenuItem("PASTECOPY", Properties.Resources.ContextMenu_Paste, RunContextCommand, CanPasteProfile() && MainSettings.IsAdvancedMode, "/SolveRia;component/Images/a.paste.png");
                // The paste sub-items are always enabled. Whether they can be reached depends on
                // the parent item's enabled state.
                item.SubItems.Add(new ContextMenuItem("PASTEOVERWRITE", Properties.Resources.ContextMenu_Overwrite, RunContextCommand, true, "/SolveRia;component/Images/a.paste.png"));
                // RunContext maps overwrite, duplicate and keep to the three RulePasteLogic values
                // passed to PasteProfile.
                item.SubItems.Add(new ContextMenuItem("PASTEDUPLICATE", Properties.Resources.ContextMenu_Duplicate, RunContextCommand, true, "/SolveRia;component/Images/a.paste.png"));
                item.SubItems.Add(new ContextMenuItem("PASTEKEEP", Properties.Resources.ContextMenu_Keep, RunContextCommand, true, "/SolveRia;component/Images/a.paste.png"));
                ContextMenuItems.Add(item);
                ContextMenuItems.Add(new ContextMenuItem(true));
            }
            // Replace by is only offered when the profile is referenced. Its sub-items list every
            // other profile in the same stored list. The item id carries the target Guid after the
            // "REPLACEBY" prefix.
            var item2 = new ContextMenuItem("REPLACEBY", Resources.ContextMenu_ReplaceBy, null, SelectedItem != null && selectedItem.LinkedTo.Length > 0 && selectedItem.Profiles.Count > 0);
            // Same test as the item's enabled state. Count includes the selected profile itself,
            // so a list holding only the selection passes the test yet yields no sub-items.
            if (SelectedItem != null && selectedItem.LinkedTo.Length > 0 && selectedItem.Profiles.Count > 0)
            {
                foreach (var profile in SelectedItem.Profiles)
                {
                    // Reference comparison drops the selected profile itself. Default profiles in
                    // the same list stay eligible as targets.
                    if (profile != selectedItem.SettingsProfile)
                        item2.SubItems.Add(new ContextMenuItem("REPLACEBY" + profile.Id.ToString(), profile.Name, RunContextCommand, true));
                }
            }
            // The replace item is always added, and is disabled when the test above fails.
            ContextMenuItems.Add(item2);
        }

        protected override void RunContext(string param)
        {
            // Commands are matched without case. Replace by commands fall through the switch and
            // are handled below.
            switch (param.ToUpper())
            {
                // Copy and the paste variants reach their methods without a selection check here.
                // CopyProfile checks SelectedItem, and PasteProfile guards through
                // CanPasteProfile.
                case "COPY":
                    CopyProfile();
                    break;
                case "PASTEOVERWRITE":
                    PasteProfile(RulePasteLogic.CreateNewAndOverwriteLinkById);
                    break;
                case "PASTEDUPLICATE":
                    PasteProfile(RulePasteLogic.CreateNew);
                    break;
                case "PASTEKEEP":
                    PasteProfile(RulePasteLogic.KeepPointerToOriginal);
                    break;
                case "REMOVE":
                    RemoveProfile();
                    break;
                case "EDIT":
                    // SelectedItem is dereferenced without a check. The EDIT item is only enabled
                    // when something is selected.
                    SelectedItem.EditProfile();
                    break;
            }
            // The prefix check runs after the switch, and no switch case starts with REPLACEBY, so
            // at most one of the two paths acts on a command.
            if (param.StartsWith("REPLACEBY", StringComparison.OrdinalIgnoreCase))
            {
                // The prefix is stripped from the upper-cased text. The rest is the target Guid,
                // which parses in upper case as well.
                Guid id = Guid.Parse(param.ToUpper().Replace("REPLACEBY", ""));
                // Replace would strip every "REPLACEBY" occurrence, but Guid text holds only hex
                // digits and hyphens, so only the prefix is removed. A malformed id makes
                // Guid.Parse throw, and nothing here catches it.
                ReplaceProfile(id);
            }
        }




    }
}
