using System.Collections.Generic;
using CEActScripting.Settings;
using CECommon.Settings;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// View model of a script activity profile: the grid of the values handed to the script.
    /// </summary>
    public class ScriptActivityViewModel : SettingsProfileViewModel
    {
        public ScriptActivityViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent, bool isError) : base(selectedProfile, parent)
        {
        }

        public ScriptSettings Settings
        {
            get { return (ScriptSettings)SelectedProfile; }
        }

        public List<ActivityScriptProperty> Properties
        {
            get { return Settings.Properties; }
        }

        public ActivityScriptProperty SelectedProperty { get; set; }

        /// <summary>
        /// The value of the selected property.
        /// </summary>
        public string Value
        {
            get { return SelectedProperty?.Value; }
            set
            {
                if (SelectedProperty != null)
                    SelectedProperty.Value = value;
            }
        }
    }
}
