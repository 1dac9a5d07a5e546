/*
 * Exposes the Abbyy-specific PDF export options on top of the shared PDF export view model. Every
 * option reads and writes straight through to the typed settings object, and most options come in
 * pairs: a plain value and a separate LargeImage value that is stored independently. Unlike
 * setters that compare first, these raise PropertyChanged on every assignment, even when the value
 * is unchanged. The list properties supply enum values and their descriptions as string pairs for
 * the UI to choose from.
 */
using CEActImageCleanup.Settings;
using CEActRecognition.Settings;
using CECommon;
using CECommonUI;
using CEImport.Settings;
using System.Collections.Generic;

namespace SolveRia
{
	public class PdfExportTypeAbbyyViewModel : PdfExportTypeBaseViewModel
	{
		/// <summary>
		/// The settings go to the base class, which stores them as BaseSettings and builds the OCR
		/// profile selector; nothing more is done here.
		/// </summary>
		public PdfExportTypeAbbyyViewModel(PdfExportTypeAbbyySettings settings, TreeViewItemViewModel parent)
			: base(settings, parent)
		{
			
		}
                
		/// <summary>
		/// Typed view of BaseSettings; since BaseSettings has a public setter, storing another
		/// settings type there makes this null and every property below throws.
		/// </summary>
		public PdfExportTypeAbbyySettings Settings
		{
			get
			{
				return this.BaseSettings as PdfExportTypeAbbyySettings;
			}
		}

		public ImageColorModes ColorMode
		{
			get
			{
				return this.Settings.ColorMode;
			}
			// No equality check, so assigning the current mode still notifies the UI.
			set
			{
				this.Settings.ColorMode = value;
				OnPropertyChanged("ColorMode");
			}
		}

		public AbbyyMrcModes MrcMode
		{
			get
			{
				return this.Settings.MrcMode;
			}
			set
			{
				this.Settings.MrcMode = value;
				OnPropertyChanged("MrcMode");
			}
		}

		public AbbyyExportModes ExportMode
		{
			get
			{
				return this.Settings.ExportMode;
			}
			set
			{
				this.Settings.ExportMode = value;
				OnPropertyChanged("ExportMode");
			}
		}

		public AbbyyColorPictureFormats ColorPictureFormat
		{
			get
			{
				return this.Settings.ColorPictureFormat;
			}
			set
			{
				this.Settings.ColorPictureFormat = value;
				OnPropertyChanged("ColorPictureFormat");
			}
		}

		/// <summary>
		/// Kept apart from ColorPictureFormat in the settings, so changing one of the pair never
		/// alters the other.
		/// </summary>
		public AbbyyColorPictureFormats ColorPictureFormatLargeImage
		{
			get
			{
				return this.Settings.ColorPictureFormatLargeImage;
			}
			set
			{
				this.Settings.ColorPictureFormatLargeImage = value;
				OnPropertyChanged("ColorPictureFormatLargeImage");
			}
		}

		public AbbyyBwPictureFormats BwPictureFormat
		{
			get
			{
				return this.Settings.BwPictureFormat;
			}
			set
			{
				this.Settings.BwPictureFormat = value;
				OnPropertyChanged("BwPictureFormat");
			}
		}

		public AbbyyBwPictureFormats BwPictureFormatLargeImage
		{
			get
			{
				return this.Settings.BwPictureFormatLargeImage;
			}
			set
			{
				this.Settings.BwPictureFormatLargeImage = value;
				OnPropertyChanged("BwPictureFormatLargeImage");
			}
		}
		
		public AbbyyExportScenarios Scenario
		{
			get
			{
				return this.Settings.Scenario;
			}
			set
			{
				this.Settings.Scenario = value;
				OnPropertyChanged("Scenario");
			}
		}

		public AbbyyExportScenarios ScenarioLargeImage
		{
			get
			{
				return this.Settings.ScenarioLargeImage;
			}
			set
			{
				this.Settings.ScenarioLargeImage = value;
				OnPropertyChanged("ScenarioLargeImage");
			}
		}
		
		/// <summary>
		/// Stored as entered; no range check is made in this view model.
		/// </summary>
		public int Resolution
		{
			get
			{
				return this.Settings.Resolution;
			}
			set
			{
				this.Settings.Resolution = value;
				OnPropertyChanged("Resolution");
			}
		}

		public int ResolutionLargeImage
		{
			get
			{
				return this.Settings.ResolutionLargeImage;
			}
			set
			{
				this.Settings.ResolutionLargeImage = value;
				OnPropertyChanged("ResolutionLargeImage");
			}
		}

		/// <summary>
		/// Passed through without clamping, so any value the UI allows reaches the settings.
		/// </summary>
		public int JpegQuality
		{
			get
			{
				return this.Settings.JpegQuality;
			}
			set
			{
				this.Settings.JpegQuality = value;
				OnPropertyChanged("JpegQuality");
			}
		}

		public int JpegQualityLargeImage
		{
			get
			{
				return this.Settings.JpegQualityLargeImage;
			}
			set
			{
				this.Settings.JpegQualityLargeImage = value;
				OnPropertyChanged("JpegQualityLargeImage");
			}
		}

		public bool PreventTextPdfRegeneration
		{
			get
			{
				return this.Settings.PreventTextPdfRegeneration;
			}
			set
			{
				this.Settings.PreventTextPdfRegeneration = value;
				OnPropertyChanged("PreventTextPdfRegeneration");
			}
		}

		public bool PreventTextPdfRegenerationLargeImage
		{
			get
			{
				return this.Settings.PreventTextPdfRegenerationLargeImage;
			}
			set
			{
				this.Settings.PreventTextPdfRegenerationLargeImage = value;
				OnPropertyChanged("PreventTextPdfRegenerationLargeImage");
			}
		}

		/// <summary>
		/// Only toggles the flag in the settings; this view model does not act on it.
		/// </summary>
		public bool IsForcePdfRegenerationOnGenerated
		{
			get
			{
				return this.Settings.IsForcePdfRegenerationOnGenerated;
			}
			set
			{
				this.Settings.IsForcePdfRegenerationOnGenerated = value;
				OnPropertyChanged("IsForcePdfRegenerationOnGenerated");
			}
		}

		public bool IsPdfUACompliance
		{
			get
			{
				return this.Settings.IsPdfUACompliance;
			}
			set
			{
				this.Settings.IsPdfUACompliance = value;
				OnPropertyChanged("IsPdfUACompliance");
			}
		}

		public bool IsAlternativeExport
		{
			get
			{
				return this.Settings.IsAlternativeExport;
			}
			set
			{
				this.Settings.IsAlternativeExport = value;
				OnPropertyChanged("IsAlternativeExport");
			}
		}

		public bool IsAlternativeLargeImage
		{
			get
			{
				return this.Settings.IsAlternativeLargeImage;
			}
			set
			{
				this.Settings.IsAlternativeLargeImage = value;
				OnPropertyChanged("IsAlternativeLargeImage");
			}
		}

		/// <summary>
		/// Each read calls EnumHelper again, producing one string pair per ImageColorModes value
		/// for binding as choices.
		/// </summary>
		public IEnumerable<KeyValuePair<string, string>> ColorModesList
		{
			get
			{
				return EnumHelper.GetAllValuesAndDescriptions<ImageColorModes>();
			}
		}

		public IEnumerable<KeyValuePair<string, string>> MrcModesList
		{
			get
			{
				return EnumHelper.GetAllValuesAndDescriptions<AbbyyMrcModes>();
			}
		}

		public IEnumerable<KeyValuePair<string, string>> ExportModesList
		{
			get
			{
				return EnumHelper.GetAllValuesAndDescriptions<AbbyyExportModes>();
			}
		}

		public IEnumerable<KeyValuePair<string, string>> ColorPictureFormatsList
		{
			get
			{
				return EnumHelper.GetAllValuesAndDescriptions<AbbyyColorPictureFormats>();
			}
		}

		public IEnumerable<KeyValuePair<string, string>> BwPictureFormatsList
		{
			get
			{
				return EnumHelper.GetAllValuesAndDescriptions<AbbyyBwPictureFormats>();
			}
		}

		public IEnumerable<KeyValuePair<string, string>> ExportScenariosList
		{
			get
			{
				return EnumHelper.GetAllValuesAndDescriptions<AbbyyExportScenarios>();
			}
		}
	}
}
