using System.Xml.Serialization;

namespace CEActRecognition.Settings
{
    /// <summary>
    /// An ICR (handprint recognition) settings profile.
    /// </summary>
    [XmlInclude(typeof(IcrEngineAbbyySettings))]
    public class IcrSettings : BaseRecognitionSettings
    {
        public IcrEngineTypes EngineType { get; set; }

        public BaseRecogEngineSettings EngineSettings { get; set; } = new IcrEngineAbbyySettings();
    }
}
