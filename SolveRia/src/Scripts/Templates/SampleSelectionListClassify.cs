/// <summary>
/// A selection list script run after classification.
/// </summary>
public class SampleSelectionListClassify
{
}
