using System;
using System.ComponentModel;
using CECommon.Settings;

namespace CEActAnnotations.Settings
{
    /// <summary>
    /// Where and how an annotation is printed on the pages of a document: a box of Width x Height
    /// placed from the corner DocumentLocation names, MarginX + LocX and MarginY + LocY away from
    /// it, with border lines of the Border* widths. Sizes are points on PDF pages and pixels on
    /// images.
    /// </summary>
    [Serializable]
    public class BaseAnnotationSettings : SettingsProfile
    {
        public enum Rotations
        {
            [Description("0")]
            _0,
            [Description("90")]
            _90,
            [Description("180")]
            _180,
            [Description("270")]
            _270
        }

        /// <summary>
        /// Degrees the annotation is turned clockwise: 0, 90, 180 or 270.
        /// </summary>
        public int Rotation { get; set; }

        public int MarginTop { get; set; }

        public int MarginBottom { get; set; }

        public int MarginLeft { get; set; }

        public int MarginRight { get; set; }

        public PageLocations PageLocation { get; set; }

        public DocumentLocations DocumentLocation { get; set; }

        /// <summary>
        /// The text printed, with field placeholders.
        /// </summary>
        public string AnnotationText { get; set; }

        public float Height { get; set; } = 20;

        public float Width { get; set; } = 200;

        public int LocX { get; set; }

        public int LocY { get; set; }

        public int BorderTop { get; set; }

        public int BorderLeft { get; set; }

        public int BorderRight { get; set; }

        public int BorderBottom { get; set; }

        public AnnotationCounterOptions CounterOption { get; set; }

        /// <summary>
        /// The text file that keeps the counter: a "key;value" line per key.
        /// </summary>
        public string CounterFileName { get; set; }

        public CounterFileTypes CounterFileType { get; set; }

        /// <summary>
        /// A key the counter file lacks is added (starting at 0) instead of failing.
        /// </summary>
        public bool CounterFileAddMissingKey { get; set; }

        /// <summary>
        /// The counter is printed with leading zeros up to this length.
        /// </summary>
        public int CounterFileMinValueLength { get; set; }

        /// <summary>
        /// The field whose value is the counter's key with CounterFileTypes.PerFieldValue.
        /// </summary>
        public string CounterFileExtractionFieldName { get; set; }
    }
}
