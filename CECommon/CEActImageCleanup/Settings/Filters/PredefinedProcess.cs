using System.Xml.Serialization;

namespace CEActImageCleanup.Settings.Filters
{
    /// <summary>
    /// A predefined cleanup process; HasSettings tells whether it has settings to edit.
    /// </summary>
    [XmlInclude(typeof(PredefLzwContrast))]
    public abstract class PredefinedProcess
    {
        public abstract PredefinedProcessTypes PredefinedProcessType { get; }

        public virtual bool HasSettings => true;
    }
}
