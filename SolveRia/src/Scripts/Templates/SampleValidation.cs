/// <summary>
/// A validation script.
/// </summary>
public class SampleValidation
{
}
