using System.IO;
using System.Xml.Serialization;

namespace CECommon
{
    /// <summary>
    /// Deep copies of settings objects, through the XmlSerializer of their own type.
    /// </summary>
    public static class ObjectCopier
    {
        public static T Clone<T>(T source)
        {
            if (source == null)
                return default;
            XmlSerializer serializer = new XmlSerializer(source.GetType());
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.Serialize(stream, source);
                stream.Position = 0;
                return (T)serializer.Deserialize(stream);
            }
        }
    }
}
