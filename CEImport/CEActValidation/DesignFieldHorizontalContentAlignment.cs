/*
 * Horizontal alignment of a design field's content, with no Stretch.
 */
namespace CEActValidation
{
    public enum DesignFieldHorizontalContentAlignment
    {
        Left,
        Center,
        Right
    }
}
