/// <summary>
/// A file import script.
/// </summary>
public class SampleFileImport
{
}
