/// <summary>
/// A zone selection script.
/// </summary>
public class SampleZoneSelection
{
}
