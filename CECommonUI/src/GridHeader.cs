/*
 * Describes one lookup grid column: the Label shown to the user and the BindingName used as the
 * key for that column's values; a new column starts visible.
 */
namespace CECommonUI
{
    public class GridHeader
    {
        public GridHeader(string label, string bindingName)
        {
            Label = label;
            BindingName = bindingName;
            IsVisible = true;
        }
        public string Label { get; set; }

        public string BindingName { get; set; }

        public bool IsVisible { get; set; }
    }
}
