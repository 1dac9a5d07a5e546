namespace CEActRecognition.Settings
{
    /// <summary>
    /// Settings of the ICR engine Abbyy.
    /// </summary>
    public class IcrEngineAbbyySettings : BaseRecogEngineSettings
    {
    }
}
