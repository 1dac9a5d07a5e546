/// <summary>
/// A validation rule script: Validate says whether the field's value is valid.
/// </summary>
public class SampleValidationRule
{
    public bool Validate(string value)
    {
        return true;
    }
}
