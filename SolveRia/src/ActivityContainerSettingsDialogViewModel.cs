/*
 * Backs an activity container's settings dialog by wrapping a profile-select view model: Name and
 * Description read and write SettingsVm.ActivityContainer, and DialogName is composed from that
 * container's activity type and name. Replacing SettingsVm also raises DialogName's change so the
 * title follows. Disposing the dialog disposes SettingsVm.
 */
using CECommonUI;
using CEImport.Settings;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Diagrams.Extensions.ViewModels;

namespace SolveRia
{
    public class ActivityContainerSettingsDialogViewModel : ViewModelBase
    {
        private BaseProfileSelectViewModel settingsVm;

        public ActivityContainerSettingsDialogViewModel(ActivityContainer container, BaseProfileSelectViewModel settingsVm, NodeViewModelBase node)
        {
            SettingsVm = settingsVm;
            Container = container;
            Node = node;
            ScrollBarVisibility = ScrollBarVisibility.Auto;
        }

        public ScrollBarVisibility ScrollBarVisibility { get; set; }
        /// <summary>
        /// Set from the constructor argument; the bound Name and Description go through
        /// SettingsVm.ActivityContainer instead.
        /// </summary>
        ActivityContainer Container { get; set; }
        internal NodeViewModelBase Node { get; set; }
        /// <summary>
        /// Reads as "&lt;ActivityType&gt; Settings - &lt;Name&gt;"; throws if SettingsVm or its
        /// ActivityContainer is null.
        /// </summary>
        public string DialogName { get { return SettingsVm.ActivityContainer.ActivityType.ToString() + " Settings - " + SettingsVm.ActivityContainer.Name; } }
        
        public string Name
        {
            get { return SettingsVm.ActivityContainer.Name; }
            set
            {
                SettingsVm.ActivityContainer.Name = value;
                OnPropertyChanged("Name");
            }
        }
        public string Description
        {
            get { return SettingsVm.ActivityContainer.Description; }
            set
            {
                SettingsVm.ActivityContainer.Description = value;
                OnPropertyChanged("Description");
            }
        }
        private string SettingsXml { get; set; }
        public bool IsSaveChecked { get; set; }
        /// <summary>
        /// The changed-settings check is left entirely to SettingsVm.CheckProfileEditing.
        /// </summary>
        internal void CheckSettingsChanged()
        {
            SettingsVm.CheckProfileEditing();
        }

        public BaseProfileSelectViewModel SettingsVm
        {
            get { return settingsVm; }
            set
            {
                settingsVm = value;
                OnPropertyChanged("SettingsVm");
                OnPropertyChanged("DialogName");
            }
        }

        public ISettingsObjectViewModel OrgSettingsVm { get; set; }

        /// <summary>
        /// With disposing false nothing happens, not even the base call; otherwise the base is
        /// disposed first, then SettingsVm if present.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
                SettingsVm?.Dispose();
            }
        }
    }
}
