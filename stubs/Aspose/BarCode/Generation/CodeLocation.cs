// Stand-in for Aspose.BarCode.Generation.CodeLocation (Aspose.BarCode for .NET is not served):
// where a barcode's text is printed.
namespace Aspose.BarCode.Generation
{
    public enum CodeLocation
    {
        Below,
        Above,
        None
    }
}
