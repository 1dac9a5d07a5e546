// Stand-in for Aspose.BarCode.Generation.TextAlignment (Aspose.BarCode for .NET is not served):
// how a barcode's text is aligned.
namespace Aspose.BarCode.Generation
{
    public enum TextAlignment
    {
        Left,
        Center,
        Right
    }
}
