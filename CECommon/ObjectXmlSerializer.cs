using System.IO;
using System.Xml.Serialization;

namespace CECommon
{
    /// <summary>
    /// Reads objects from XML files written with the XmlSerializer.
    /// </summary>
    public static class ObjectXmlSerializer
    {
        public static T DeSerializeObjectFromFile<T>(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }
    }
}
