/*
 * Makes the merge profile's maximum document count available for binding. Reads and writes go
 * straight to the selected profile, cast as batch merging settings, and each write raises a change
 * notice.
 */
using System;
using System.Collections.Generic;
using CEActBatchMerging.Settings;
using CECommon;
using CECommon.Settings;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// View model of a batch merging profile.
    /// </summary>
    public class BatchMergingViewModel : SettingsProfileViewModel
    {
        public BatchMergingViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
        }

        public BatchMergingSettings Settings
        {
            // The cast throws if the profile given to the constructor is not batch merging
            // settings.
            get { return (BatchMergingSettings)SelectedProfile; }
        }

        public int MaxDocumentCount
        {
            get { return Settings.MaxDocumentCount; }
            set
            {
                Settings.MaxDocumentCount = value;
                OnPropertyChanged("MaxDocumentCount");
            }
        }
    }
}
