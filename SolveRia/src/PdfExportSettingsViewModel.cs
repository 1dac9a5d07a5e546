/*
 * Edits a PDF export profile. It holds a child view model matching the profile's export type,
 * standard or ABBYY. The constructor builds the child, and changing PdfExportType rebuilds it.
 */
using CECommon;
using CECommon.Settings;
using CECommonUI;
using System.Collections.Generic;
using CECommon.Structures;
using CECommon.Enums;
using CEActRecognition.Settings;

namespace SolveRia
{
    public class PdfExportSettingsViewModel : SettingsProfileViewModel
    {
        public PdfExportSettingsViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) :
            base(selectedProfile, parent)
        {
            RefreshExportType();
        }

        public new PdfExportSettings Settings
        {
            get { return (PdfExportSettings)SelectedProfile; }
            set
            {
                SelectedProfile = value;
                OnPropertyChanged(nameof(Settings));
            }
        }

        public PdfExportTypes PdfExportType
        {
            get => Settings.PdfExportType;
            set
            {
                // Setting the same type again does nothing, so the existing child editor and its
                // state are kept.
                if(value!= Settings.PdfExportType)
                {
                    Settings.PdfExportType = value;
                    OnPropertyChanged(nameof(PdfExportType));
                    RefreshExportType();
                }
            }
        }

        public IEnumerable<KeyValuePair<string, string>> PdfExportTypesList => EnumHelper.GetAllValuesAndDescriptions<PdfExportTypes>();

        private TreeViewItemViewModel pdfExportTypeVm;

        public TreeViewItemViewModel PdfExportTypeVm
        {
            get { return pdfExportTypeVm; }
            set
            {
                pdfExportTypeVm = value;
                OnPropertyChanged(nameof(PdfExportTypeVm));
            }
        }

        public void RefreshExportType()
        {
            // The child is nulled first, so a type with no case below leaves no editor. If the
            // stored type settings do not match the cast class, the child receives null.
            PdfExportTypeVm = null;
            switch (PdfExportType)
            {
                case PdfExportTypes.STANDARD:
                    PdfExportTypeVm = new PdfExportTypeStandardViewModel(Settings.PdfExportTypeSettings as PdfExportTypeStandardSettings, this);
                    break;
                case PdfExportTypes.ABBYY:
                    PdfExportTypeVm = new PdfExportTypeAbbyyViewModel(Settings.PdfExportTypeSettings as PdfExportTypeAbbyySettings, this);
                    break;
            }
        }
    }
}
