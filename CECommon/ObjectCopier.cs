using Newtonsoft.Json;

namespace CECommon
{
    /// <summary>
    /// Deep copies of settings objects, through JSON with the runtime types of their members.
    /// </summary>
    public static class ObjectCopier
    {
        public static T Clone<T>(T source)
        {
            JsonSerializerSettings settings = new JsonSerializerSettings
            {
                TypeNameHandling = TypeNameHandling.Auto,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                ContractResolver = new WritablePropertiesOnlyResolver()
            };
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source, typeof(T), settings), settings);
        }
    }
}
