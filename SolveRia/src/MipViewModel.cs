/*
 * Binds the Microsoft Information Protection fields of a profile to the screen, writing each value
 * straight into the profile's MipSettings.
 */
using System;
using System.Collections.Generic;
using CEActMip.Settings;
using CECommon;
using CECommon.Settings;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// View model of a Microsoft Information Protection profile.
    /// </summary>
    public class MipViewModel : SettingsProfileViewModel
    {
        public MipViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
        }

        /// <summary>
        /// Casts the selected profile on each read, so the profile must be a MipSettings or the
        /// cast throws.
        /// </summary>
        public MipSettings Settings
        {
            get { return (MipSettings)SelectedProfile; }
        }

        public string TenantId
        {
            get { return Settings.TenantId; }
            set
            {
                // The profile is changed first and the view is told afterwards, so a bound control
                // reads the new value.
                Settings.TenantId = value;
                OnPropertyChanged("TenantId");
            }
        }

        public string ClientId
        {
            get { return Settings.ClientId; }
            set
            {
                Settings.ClientId = value;
                OnPropertyChanged("ClientId");
            }
        }

        /// <summary>
        /// Write-only, so the secret is never shown again.
        /// </summary>
        public string ClientSecret
        {
            // Raises no change, as there is no getter for a view to read back.
            set { Settings.ClientSecret = value; }
        }

        public string LabelName
        {
            get { return Settings.LabelName; }
            set
            {
                Settings.LabelName = value;
                OnPropertyChanged("LabelName");
            }
        }
    }
}
