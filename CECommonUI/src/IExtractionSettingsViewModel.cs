/*
 * Declares a named settings view model that keeps its field view models in a Telerik
 * RadObservableCollection.
 */
using Telerik.Windows.Data;

namespace CECommonUI
{
	public interface IExtractionSettingsViewModel
	{
		string Name { get; set; }
		RadObservableCollection<IExtractionFieldViewModel> Fields { get; }
	}
}
