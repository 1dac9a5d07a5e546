using System;

namespace CEActAnnotations.Settings
{
    /// <summary>
    /// An annotation printed as text.
    /// </summary>
    [Serializable]
    public class TextAnnotationSettings : BaseAnnotationSettings
    {
    }
}
