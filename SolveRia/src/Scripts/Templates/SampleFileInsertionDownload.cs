/// <summary>
/// A file insertion download script.
/// </summary>
public class SampleFileInsertionDownload
{
}
