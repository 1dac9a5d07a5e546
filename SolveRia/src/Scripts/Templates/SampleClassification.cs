/// <summary>
/// A classification script.
/// </summary>
public class SampleClassification
{
}
