/// <summary>
/// A field formatter script: Format gets the field's value and returns it formatted.
/// </summary>
public class SampleFieldFormatter
{
    public string Format(string value)
    {
        return value;
    }
}
