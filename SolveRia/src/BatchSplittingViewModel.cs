/*
 * Lets a view edit a batch splitting profile: its split type, which is chosen from the enum's
 * values with their descriptions, and its document and page limits. Each property reads and writes
 * the selected profile, cast to splitting settings, and raises a change notice when written.
 */
using System;
using System.Collections.Generic;
using CEActBatchSplitting.Settings;
using CECommon;
using CECommon.Settings;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// View model of a batch splitting profile.
    /// </summary>
    public class BatchSplittingViewModel : SettingsProfileViewModel
    {
        public BatchSplittingViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
        }

        public BatchSplittingSettings Settings
        {
            // The cast throws if the selected profile is not batch splitting settings.
            get { return (BatchSplittingSettings)SelectedProfile; }
        }

        public BatchSplitTypes BatchSplitType
        {
            get { return Settings.BatchSplitType; }
            set
            {
                Settings.BatchSplitType = value;
                OnPropertyChanged("BatchSplitType");
            }
        }

        public IEnumerable<KeyValuePair<string, string>> BatchSplitTypesList
        {
            // Built anew from the enum's values and their descriptions on each read.
            get { return EnumHelper.GetAllValuesAndDescriptions<BatchSplitTypes>(); }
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

        public int MaxPageCount
        {
            get { return Settings.MaxPageCount; }
            set
            {
                Settings.MaxPageCount = value;
                OnPropertyChanged("MaxPageCount");
            }
        }
    }
}
