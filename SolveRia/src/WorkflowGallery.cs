/*
 * Plain data classes for a shape gallery: a group with text, colours and items, where each item
 * carries a geometry, an activity type and content, and derives a readable header from the
 * activity type name.
 */
using CECommon;
using System;
using System.Text.RegularExpressions;
using System.Windows.Media;
using System.Xml.Serialization;

namespace SolveRia
{
    public class WorkflowGallery
    {
        #region Properties

        public string Header { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Starts as an empty collection, so it is not null unless a setter replaces it.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<GalleryItem> Shapes { get; set; } = new System.Collections.ObjectModel.ObservableCollection<GalleryItem>();
        public string BackgroundColor { get; set; }
        public string ForegroundColor { get; set; }

        #endregion
    }

    public class GalleryItem
    {
        #region Properties

        public Geometry Geometry { get; set; }
        public string Header {
            get
            {
                // Splits before an uppercase letter that ends a run of capitals, after a
                // non-capital, and between a letter and a non-letter; "KofaxCaptureConnector"
                // becomes "Kofax Capture Connector".
                Regex splitter = new Regex(@"(?<=[A-Z])(?=[A-Z][a-z])|(?<=[^A-Z])(?=[A-Z])|(?<=[A-Za-z])(?=[^A-Za-z])",
                    RegexOptions.IgnorePatternWhitespace);

                // The regex is rebuilt on every read.
                return splitter.Replace(ActivityType.ToString(), " ");
            }
        }

        #endregion

        #region Serialized values

        public ActivityTypes ActivityType { get; set; }
        public string Content { get; set; }

        #endregion
    }
}
