/*
 * Exposes OMR recognition settings for data binding by casting the shared selected profile to
 * OmrSettings and writing property changes straight back into it, with change notifications. It
 * also supplies checkmark type value/description pairs for a selector. Test-file processing and
 * engine refresh do nothing here.
 */
using System.Collections.Generic;
using CEActRecognition.Settings;
using CECommon;
using CECommon.Settings;
using CECommonUI;
using FREngine;

namespace SolveRia
{
	public class OmrSettingsViewModel : RecognitionSettingsViewModel
	{
		public OmrSettingsViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) :
			base(selectedProfile, parent)
		{
		}

		public OmrSettings Settings
		{
			get
			{
				// The cast throws InvalidCastException if the selected profile is not an
				// OmrSettings.
				return (OmrSettings)SelectedProfile;
			}
			set
			{
				SelectedProfile = value;
				OnPropertyChanged("Settings");
			}
		}

		public CheckmarkTypeEnum CheckmarkType
		{
			get
			{
				return Settings.CheckmarkType;
			}
			set
			{
				Settings.CheckmarkType = value;
				OnPropertyChanged("CheckmarkType");
			}
		}

		public int MinFillPerc
		{
			get
			{
				return Settings.MinFillPerc;
			}
			set
			{
				Settings.MinFillPerc = value;
				OnPropertyChanged("MinFillPerc");
			}
		}

		public IEnumerable<KeyValuePair<string, string>> CheckmarkTypesList
		{
			get
			{
				return EnumHelper.GetAllValuesAndDescriptions<CheckmarkTypeEnum>();
			}
		}

		protected override async void ProcessTestFile()
		{
		}

		public override void RefreshEngine()
		{
		}
	}
}
