/*
 * Adds only a typed Settings view to the shared PDF export base; everything else, including the
 * OCR selector, comes from the base class.
 */
using CECommonUI;
using CEActRecognition.Settings;

namespace SolveRia
{
	public class PdfExportTypeStandardViewModel : PdfExportTypeBaseViewModel
	{
		public PdfExportTypeStandardViewModel(PdfExportTypeStandardSettings settings, TreeViewItemViewModel parent)
			: base(settings, parent)
		{
			
		}

		public PdfExportTypeStandardSettings Settings
		{
			get
			{
				// The as cast returns null if BaseSettings is later replaced with a different
				// settings type.
				return this.BaseSettings as PdfExportTypeStandardSettings;
			}
		}
	}
}
