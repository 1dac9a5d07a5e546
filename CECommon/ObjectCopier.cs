/*
 * Clone round-trips an object through JSON with Settings, returning a separate copy of its runtime
 * type.
 */
using Newtonsoft.Json;

namespace CECommon
{
    /// <summary>
    /// Deep copies of settings objects, through JSON that keeps each object's own type.
    /// </summary>
    public static class ObjectCopier
    {
        /// <summary>
        /// Type names restore derived types; reference ids keep shared objects shared; Replace
        /// keeps constructor-made collections from doubling.
        /// </summary>
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.All,
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ContractResolver = new WritablePropertiesOnlyResolver()
        };

        public static T Clone<T>(T source)
        {
            if (source == null)
                return default;
            // Serializing as typeof(object) writes the root's type name, so the cast to T holds
            // for derived types.
            return (T)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(source, typeof(object), Settings), Settings);
        }
    }
}
