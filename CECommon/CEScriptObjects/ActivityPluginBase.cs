namespace CEScriptObjects
{
    /// <summary>
    /// Base of the activity plug-ins that configurations load as scripts. Members come with the
    /// parts that use them.
    /// </summary>
    public abstract class ActivityPluginBase
    {
    }
}
