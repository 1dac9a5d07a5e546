using CECommon.Structures;

namespace CECommon.Interfaces
{
    /// <summary>
    /// A content type of an export destination with the links of its fields.
    /// </summary>
    public interface ICEContentType
    {
        string Name { get; set; }

        List<FieldLink> FieldLinks { get; set; }
    }
}
