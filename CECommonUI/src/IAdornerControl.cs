namespace CECommonUI
{
	/// <summary>
	/// Lets callers read and set a control's X and Y coordinates as doubles.
	/// </summary>
	public interface IAdornerControl
	{
      double X { get; set; }
      double Y { get; set; }
	}
}
