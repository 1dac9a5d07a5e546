/*
 * Presents an ICR settings profile for editing and keeps an engine-specific child view model in
 * step with the profile's engine type. Settings reads the base SelectedProfile as IcrSettings, so
 * every property here reads and writes that shared profile object. Changing SelectedEngineType
 * writes the new type into the profile and then calls RefreshEngine. RefreshEngine rebuilds
 * EngineVm and the image cleanup selector, and only the Abbyy type produces an engine view model.
 */
using System.Collections.Generic;
using CECommonUI;
using CECommon.Settings;
using CECommon;
using CEActRecognition.Settings;
using CECommon.Structures;
using SolveRia.Helper_Classes;
using CEActRecognition;
using System.Windows.Threading;
using System.Windows;
using CEImport.Settings;

namespace SolveRia
{
    public class IcrSettingsViewModel : RecognitionSettingsViewModel
    {
        #region Properties
        private IcrEngineBaseViewModel engineVm = null;

        public CEActRecognition.Settings.IcrSettings Settings
        {
            // A direct cast, so it throws InvalidCastException if the profile given to the
            // constructor is not IcrSettings.
            get { return (CEActRecognition.Settings.IcrSettings)this.SelectedProfile; }
            set
            {
                this.SelectedProfile = value;
                base.OnPropertyChanged("Settings");
            }
        }

        public IEnumerable<KeyValuePair<string, string>> EngineTypesList
        {
            get
            {
                // Only Abbyy is offered; the key is the enum name and the value is its description
                // text.
                return new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>(IcrEngineTypes.Abbyy.ToString(), EnumHelper.Description(IcrEngineTypes.Abbyy)) };
            }
        }

        public IcrEngineTypes SelectedEngineType
        {
            get { return Settings.EngineType; }
            set
            {
                // Only a real change writes, notifies and rebuilds, so rebinding the same value
                // does not discard the current EngineVm.
                if (Settings.EngineType != value)
                {
                    Settings.EngineType = value;
                    base.OnPropertyChanged("SelectedEngineType");
                    this.RefreshEngine();
                }
            }
        }

        public IcrEngineBaseViewModel EngineVm
        {
            get { return this.engineVm; }
            set
            {
                if (this.engineVm != value)
                {
                    this.engineVm = value;
                    base.OnPropertyChanged("EngineVm");
                }
            }
        }
        #endregion

        #region ICTOR
        public IcrSettingsViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent)
            : base(selectedProfile, parent)
        {
        }
        #endregion

        #region Methods
        public override void RefreshEngine()
        {
            // Cleared first so the view drops the old engine panel; for any engine type other than
            // Abbyy it stays null.
            this.EngineVm = null;
            if (this.Settings.EngineType == IcrEngineTypes.Abbyy)
            {
                this.ImageCleanupSettingsVm = new ProfileStringSelectViewModel(Properties.Resources.ImageCleanUpView_Title, ProfilesCollection.ImageCleanupAdvancedSettingsProfiles,
                                                                               ((BaseRecognitionSettings)this.SelectedProfile).ImageCleanupAdvancedSettings, typeof(ImageCleanupAdvancedSettingsViewModel), this.SelectedProfile, this);
                this.EngineVm = new IcrEngineAbbyyViewModel(this.Settings.EngineSettings as IcrEngineAbbyySettings, this);
            }
        }
        #endregion

        #region Command Methods
        protected override async void ProcessTestFile()
        {
        }
        #endregion

    }
}
