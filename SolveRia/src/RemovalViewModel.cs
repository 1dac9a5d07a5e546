/*
 * Exposes a removal profile's settings for binding. Each property reads its value from the profile
 * cast to RemovalSettings, and each setter writes straight into that object and then raises
 * PropertyChanged under the property's name, so the settings object holds the only copy of the
 * values. The two list properties give the enums' value and description pairs, which are the
 * choices for RemovalType and PageType.
 */
using System;
using System.Collections.Generic;
using CEActRemoval.Settings;
using CECommon;
using CECommon.Settings;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// View model of a removal profile.
    /// </summary>
    public class RemovalViewModel : SettingsProfileViewModel
    {
        public RemovalViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
        }

        /// <summary>
        /// The cast runs on every read, so a profile that is not RemovalSettings makes this
        /// property throw InvalidCastException.
        /// </summary>
        public RemovalSettings Settings
        {
            get { return (RemovalSettings)SelectedProfile; }
        }

        public RemovalTypes RemovalType
        {
            get { return Settings.RemovalType; }
            set
            {
                Settings.RemovalType = value;
                OnPropertyChanged("RemovalType");
            }
        }

        public IEnumerable<KeyValuePair<string, string>> RemovalTypesList
        {
            get { return EnumHelper.GetAllValuesAndDescriptions<RemovalTypes>(); }
        }

        public RemovalPageTypes PageType
        {
            get { return Settings.PageType; }
            set
            {
                Settings.PageType = value;
                OnPropertyChanged("PageType");
            }
        }

        public IEnumerable<KeyValuePair<string, string>> PageTypesList
        {
            get { return EnumHelper.GetAllValuesAndDescriptions<RemovalPageTypes>(); }
        }

        public bool IsRemoveEmptyMedia
        {
            get { return Settings.IsRemoveEmptyMedia; }
            set
            {
                Settings.IsRemoveEmptyMedia = value;
                OnPropertyChanged("IsRemoveEmptyMedia");
            }
        }
    }
}
