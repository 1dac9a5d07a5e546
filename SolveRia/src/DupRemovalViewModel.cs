/*
 * Exposes a duplicate-removal settings profile for editing: the typed Settings cast from
 * SelectedProfile, the removal type, and the list of choices a selector binds to.
 */
using CECommonUI;
using System.Collections.Generic;

namespace SolveRia
{
    public sealed class DupRemovalViewModel : SettingsProfileViewModel
    {
        public DupRemovalViewModel(CECommon.Settings.SettingsProfile selectedProfile, CECommonUI.TreeViewItemViewModel parent) : base(selectedProfile, parent) { }

        public new CEActDuplicateRemoval.Settings.DupRemovalSettings Settings
        {
            get { return (CEActDuplicateRemoval.Settings.DupRemovalSettings)SelectedProfile; }
            set { SelectedProfile = value; OnPropertyChanged("Settings"); }
        }

        public CEActDuplicateRemoval.Settings.DupRemovalTypes DupRemovalType
        {
            get { return Settings.DupRemovalType; }
            set
            {
                // Writes and notifies only on a real change, so setting the same value again
                // raises no event.
                if (Settings.DupRemovalType != value)
                {
                    Settings.DupRemovalType = value;
                    OnPropertyChanged("DupRemovalType");
                }
            }
        }
        /// <summary>
        /// Static, so the value and description pairs do not depend on any profile; the list is
        /// rebuilt on each read.
        /// </summary>
        public static IEnumerable<KeyValuePair<string, string>> DupRemovalTypesList
        {
            get { return CECommon.EnumHelper.GetAllValuesAndDescriptions<CEActDuplicateRemoval.Settings.DupRemovalTypes>(); }
        }
    }
}
