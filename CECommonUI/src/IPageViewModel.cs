namespace CECommonUI
{
	/// <summary>
	/// Gives a page view model a read-only name.
	/// </summary>
	public interface IPageViewModel
	{
		string Name { get; }
	}
}
