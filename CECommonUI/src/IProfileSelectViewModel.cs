/*
 * Declares the view model for choosing and editing a settings profile. It exposes the profile list
 * and the current selection, WPF visibilities and a tree icon opacity, and Telerik commands to
 * edit, cancel, save and save as. It also carries flags for the editing and selecting states, plus
 * methods to build the tree context menu, check editing and load the selected profile's view
 * model.
 */
using System.Collections.Generic;
using System.Windows;
using CECommon.Interfaces;
using Telerik.Windows.Controls;

namespace CECommonUI
{
	public interface IProfileSelectViewModel
	{
		/// <summary>
		/// This is a plain bool, while the detail and save visibilities are get-only WPF Visibility
		/// values.
		/// </summary>
		bool IsProfileDefaultVisible { get; set; }
		Visibility IsProfileDetailVisible { get; }
		Visibility IsProfileSaveVisible { get; }
		float TreeIconOpacity { get; }

		IActivityContainer ActivityContainer { get; set; }
		DelegateCommand EditProfileCommand { get; }
		DelegateCommand CancelProfileCommand { get; }
		DelegateCommand SaveProfileCommand { get; }
		DelegateCommand SaveAsProfileCommand { get; }
		string ProfileName { get; }
		bool IsProfileEditEnabled { get; set; }
		bool IsProfileEditing { get; }
		bool IsProfileSelecting { get; set; }
		string Name { get; set; }
		SettingsProfileViewModel ProfileViewModel { get; set; }
		List<CECommon.Settings.SettingsProfile> SettingsProfiles { get; }
		CECommon.Settings.SettingsProfile SelectedProfile { get; set; }
		string SaveAsText { get; set; }
		bool IsActiveInTree { get; }

		void ComposeContextMenuTree();
		void CheckProfileEditing();
		void LoadProfileSelectedViewModel();
	}
}
