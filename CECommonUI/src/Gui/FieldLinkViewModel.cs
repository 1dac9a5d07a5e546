using CECommon.Structures;

namespace CECommonUI.Gui
{
    /// <summary>
    /// Row of the field mappings grid: reads and writes go straight to the wrapped link.
    /// </summary>
    public class FieldLinkViewModel
    {
        public FieldLinkViewModel(FieldLink link)
        {
            Link = link;
        }

        public FieldLink Link { get; }

        public string Name
        {
            get { return Link.Name; }
            set { Link.Name = value; }
        }

        public string Value
        {
            get { return Link.Value; }
            set { Link.Value = value; }
        }

        public string Label
        {
            get { return Link.Label; }
        }

        public FieldLink.Types Type
        {
            get { return Link.Type; }
        }

        public int MaxLength
        {
            get { return Link.MaxLength; }
        }
    }
}
