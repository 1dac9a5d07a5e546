/*
 * Horizontal placement choices for a design field, including Stretch.
 */
namespace CEActValidation
{
    public enum DesignFieldHorizontalAlignment
    {
        Left,
        Center,
        Right,
        Stretch
    }
}
