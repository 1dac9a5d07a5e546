using Newtonsoft.Json;

namespace CECommon
{
    /// <summary>
    /// Deep copies of settings objects (through JSON with type names, so that interface-typed
    /// members keep their classes).
    /// </summary>
    public static class ObjectCopier
    {
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.All,
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor
        };

        public static T Clone<T>(T source)
        {
            return source == null ? default : (T)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(source, JsonSettings), JsonSettings);
        }
    }
}
