/// <summary>
/// An extraction script.
/// </summary>
public class SampleExtraction
{
}
