/*
 * A parameterless void delegate type for change notifications that carry no data.
 */
namespace CECommonUI
{
    public delegate void TextLinesFilledHandler();
}
