/// <summary>
/// A flow condition script.
/// </summary>
public class SampleFlowCondition
{
}
