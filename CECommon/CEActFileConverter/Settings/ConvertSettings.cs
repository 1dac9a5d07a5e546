namespace CEActFileConverter.Settings
{
    /// <summary>
    /// Settings of a conversion profile, stored as XML. The mail converter only creates or reads
    /// the profile; its members come with the callers that use them.
    /// </summary>
    public class ConvertSettings
    {
    }
}
