namespace CECommonUI
{
	/// <summary>
	/// A list screen whose selected item's value (e.g. a profile's name) is edited in the grid.
	/// </summary>
	public interface IValidationFieldPresentation
	{
		string SelectedItemValue { get; set; }
	}
}
