using Newtonsoft.Json;

namespace CECommon
{
    /// <summary>
    /// Deep copies of settings objects, through their settable properties.
    /// </summary>
    public static class ObjectCopier
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            ContractResolver = new WritablePropertiesOnlyResolver(),
            TypeNameHandling = TypeNameHandling.Auto,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static T Clone<T>(T source)
        {
            if (source == null)
                return default;
            // The runtime type is written, so a profile copied as its base type stays what it is.
            return (T)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(source, typeof(object), settings), source.GetType(), settings);
        }
    }
}
