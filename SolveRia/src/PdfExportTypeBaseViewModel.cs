/*
 * Shared base for PDF export option view models: it keeps the settings object and wires in an OCR
 * profile selector built from those settings. Derived view models add typed access through their
 * own Settings property.
 */
using CECommon;
using CECommonUI;
using CEActRecognition.Settings;
using CEImport.Settings;
using System.Collections.Generic;

namespace SolveRia
{
	public class PdfExportTypeBaseViewModel : TreeViewItemViewModel
	{
		/// <summary>
		/// Backing field for RecognitionSettingsVm, filled once in the constructor.
		/// </summary>
		ProfileStringSelectViewModel recognitionSettingsVm;

		public PdfExportTypeBaseViewModel(PdfExportTypeSettings settings, TreeViewItemViewModel parent)
			: base(parent, false)
		{
			this.BaseSettings = settings;

			// Built from the constructor's settings argument; the current OcrSettings value and
			// the settings object are both handed to the selector, with this as its parent.
			this.RecognitionSettingsVm = new ProfileStringSelectViewModel("Ocr Settings",
				ProfilesCollection.OcrSettingsProfiles,
				settings.OcrSettings,
				typeof(OcrSettingsViewModel),
				settings,
				this);
		}

		public PdfExportTypes PdfExportType
		{
			get
			{
				return this.BaseSettings.PdfExportType;
			}
			set
			{
				// No equality check; every assignment notifies.
				this.BaseSettings.PdfExportType = value;
				OnPropertyChanged("PdfExportType");
			}
		}

		public PdfExportTypeSettings BaseSettings { get; set; }

		public ProfileStringSelectViewModel RecognitionSettingsVm
		{
			get
			{
				return this.recognitionSettingsVm;
			}
			set
			{
				if (recognitionSettingsVm != value)
				{
					recognitionSettingsVm = value;
					OnPropertyChanged("RecognitionSettingsVm");
				}
			}
		}

		public PdfComplianceFormats PdfComplianceFormat
		{
			get
			{
				return this.BaseSettings.PdfComplianceFormat;
			}
			set
			{
				this.BaseSettings.PdfComplianceFormat = value;
				OnPropertyChanged("PdfComplianceFormat");
			}
		}

		/// <summary>
		/// Fresh string pairs per read, one for each PdfComplianceFormats value.
		/// </summary>
		public IEnumerable<KeyValuePair<string, string>> PdfComplianceFormatsList
		{
			get
			{
				return EnumHelper.GetAllValuesAndDescriptions<PdfComplianceFormats>();
			}
		}
	}
}
