using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace CECommon
{
    /// <summary>
    /// Writes an object to a stream (e.g. for the clipboard) and reads it back, as ObjectCopier
    /// copies it.
    /// </summary>
    public static class StreamSerializer
    {
        public static MemoryStream SerializeToStream(object source)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(source, typeof(object), ObjectCopier.Settings)));
        }

        public static T DeserializeFromStream<T>(MemoryStream stream)
        {
            return (T)JsonConvert.DeserializeObject(Encoding.UTF8.GetString(stream.ToArray()), ObjectCopier.Settings);
        }
    }
}
