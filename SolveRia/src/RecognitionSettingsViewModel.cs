/*
 * Base view model for recognition settings pages. It views the selected profile as
 * BaseRecognitionSettings and builds a region view model from its Region. Setting a test file
 * passes the name to that region view model and re-evaluates whether the process command can run.
 */
using VeltaRio;
using CECommon;
using CECommon.Settings;
using CECommonUI;
using FREngine;

namespace SolveRia
{
	public abstract class RecognitionSettingsViewModel : SettingsProfileViewModel
	{
		private ProfileStringSelectViewModel imageCleanupSettingsVm;
		private string testFileName;

		public RecognitionSettingsViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) :
			base(selectedProfile, parent)
		{
			RegionVm = new RegionViewModel(BaseSettings.Region);
			// This virtual call runs from the base constructor, before any subclass constructor
			// body, so overrides cannot rely on state that subclass constructors set.
			RefreshEngine();
		}

		public abstract void RefreshEngine();

		public RegionViewModel RegionVm { get; set; }
		
		public CEActRecognition.Settings.BaseRecognitionSettings BaseSettings
		{
			get
			{
				return (CEActRecognition.Settings.BaseRecognitionSettings)SelectedProfile;
			}
			set
			{
				SelectedProfile = value;
				OnPropertyChanged("BaseSettings");
			}
		}

		public ProfileStringSelectViewModel ImageCleanupSettingsVm
		{
			get
			{
				return imageCleanupSettingsVm;
			}
			set
			{
				imageCleanupSettingsVm = value;
				OnPropertyChanged("ImageCleanupSettingsVm");
			}
		}

		public override string TestFileName
		{
			get
			{
				return testFileName;
			}
			set
			{
				testFileName = value;
				RegionVm.TestFileName = value;
				OnPropertyChanged("TestFileName");
				ProcessTestFileCommand.InvalidateCanExecute();
			}
		}
	}
}
