/// <summary>
/// An activity condition script.
/// </summary>
public class SampleActivityCondition
{
}
