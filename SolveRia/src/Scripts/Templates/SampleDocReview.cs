/// <summary>
/// A document review script.
/// </summary>
public class SampleDocReview
{
}
