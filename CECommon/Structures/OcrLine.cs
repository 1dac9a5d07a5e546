using System.Collections.Generic;
using System.Linq;

namespace CECommon.Structures
{
    /// <summary>
    /// One line of words. Its box is the box around its words (page fractions); its text is its
    /// words joined by spaces unless a text is set.
    /// </summary>
    public class OcrLine
    {
        private string text;

        public int PageIndex { get; set; }

        public List<OcrWord> Words { get; set; } = new List<OcrWord>();

        public string Text
        {
            get { return this.text ?? string.Join(" ", this.Words.Select(p => p.Text)); }
            set { this.text = value; }
        }

        /// <summary>
        /// Weight a match on this line starts with.
        /// </summary>
        public int BaseWeight { get; set; }

        /// <summary>
        /// The anchor whose pattern matched this line, if any.
        /// </summary>
        public object Anchor { get; set; }

        public double Left => this.Words.Any() ? this.Words.Min(p => p.Left) : 0;

        public double Top => this.Words.Any() ? this.Words.Min(p => p.Top) : 0;

        public double Right => this.Words.Any() ? this.Words.Max(p => p.Left + p.Width) : 0;

        public double Bottom => this.Words.Any() ? this.Words.Max(p => p.Top + p.Height) : 0;

        public double Width => this.Right - this.Left;

        public double Height => this.Bottom - this.Top;
    }
}
