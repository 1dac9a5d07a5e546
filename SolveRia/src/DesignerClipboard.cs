/*
 * Moves designer objects through the clipboard as text: SetData turns an object into JSON with a
 * type name on every object, gzips it, base64-encodes it, adds a fixed prefix and stores it under
 * the given format, and TryGetData reverses these steps. Both directions share one settings
 * object. Its contract resolver writes models from selected assemblies as bags of fields and
 * recreates them without running constructors. Its binder admits only listed framework types,
 * value types and those models. Size limits apply on both sides. Read failures of any kind end in
 * false, while write failures throw.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace SolveRia
{
    /// <summary>
    /// Stores designer objects on the Windows clipboard as a prefixed,
    /// gzip-compressed and base64-encoded JSON payload. This intentionally
    /// avoids .NET's BinaryFormatter, which is obsolete and unsafe for
    /// untrusted input.
    /// </summary>
    internal static class DesignerClipboard
    {
        /// <summary>
        /// Stored strings must start with this text, matched ordinally; it is stripped before
        /// base64 decoding, so payloads without it are never decoded.
        /// </summary>
        private const string PayloadPrefix = "SolveRiaClipboard:1:";
        /// <summary>
        /// 64 MiB (67108864 bytes) of gzip output; on read it also bounds the base64 text length in
        /// TryReadPayload.
        /// </summary>
        private const int MaxCompressedPayloadBytes = 64 * 1024 * 1024;
        /// <summary>
        /// 128 MiB of UTF-8 JSON, checked before compressing on write and while inflating on read.
        /// </summary>
        private const int MaxUncompressedPayloadBytes = 128 * 1024 * 1024;

        /// <summary>
        /// The same settings serve Serialize and Deserialize, so property names, $type names and
        /// $id/$ref links written by one are understood by the other;
        /// PreserveReferencesHandling.All with ReferenceLoopHandling.Serialize lets shared objects
        /// and cycles round-trip as references instead of copies.
        /// </summary>
        private static readonly JsonSerializerSettings SerializerSettings =
            new JsonSerializerSettings
            {
                ContractResolver = new ClipboardContractResolver(),
                SerializationBinder = new ClipboardSerializationBinder(),
                TypeNameHandling = TypeNameHandling.All,
                TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple,
                PreserveReferencesHandling = PreserveReferencesHandling.All,
                ReferenceLoopHandling = ReferenceLoopHandling.Serialize,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
                DefaultValueHandling = DefaultValueHandling.Include,
                NullValueHandling = NullValueHandling.Include
            };

        /// <summary>
        /// Throws on a blank format or null data, and lets serialization errors through, including
        /// a disallowed type rejected by the binder or an oversized payload.
        /// </summary>
        public static void SetData<T>(string format, T data) where T : class
        {
            if (string.IsNullOrWhiteSpace(format))
                throw new ArgumentException("A clipboard format is required", nameof(format));

            if (data == null)
                throw new ArgumentNullException(nameof(data));

            Clipboard.SetData(format, Serialize(data));
        }

        /// <summary>
        /// Checks only the prefix and the text length without decoding, so true does not promise
        /// that TryGetData will succeed.
        /// </summary>
        public static bool ContainsData(string format)
        {
            string payload;
            return TryReadPayload(format, out payload);
        }

        /// <summary>
        /// Returns false and sets data to null if the payload is missing, corrupt, too large, names
        /// a disallowed type, or decodes to JSON null.
        /// </summary>
        public static bool TryGetData<T>(string format, out T data) where T : class
        {
            data = null;

            string payload;
            if (!TryReadPayload(format, out payload))
                return false;

            try
            {
                data = Deserialize<T>(payload);
                return data != null;
            }
            catch (Exception)
            {
                data = null;
                return false;
            }
        }

        private static bool TryReadPayload(string format, out string payload)
        {
            payload = null;

            if (string.IsNullOrWhiteSpace(format))
                return false;

            try
            {
                // Anything other than a non-empty string starting with the prefix is treated as
                // absent.
                if (!Clipboard.TryGetData(format, out string rawPayload) ||
                    string.IsNullOrEmpty(rawPayload) ||
                    !rawPayload.StartsWith(PayloadPrefix, StringComparison.Ordinal))
                {
                    return false;
                }

                payload = rawPayload.Substring(PayloadPrefix.Length);
                // The largest base64 text for 64 MiB is ceil(n/3)*4 characters: (67108864+2)/3 =
                // 22369622, times 4 gives 89478488, so longer text is refused before any decoding.
                return payload.Length <= ((MaxCompressedPayloadBytes + 2) / 3) * 4;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string Serialize<T>(T data) where T : class
        {
            string json = JsonConvert.SerializeObject(data, SerializerSettings);
            byte[] jsonBytes = Encoding.UTF8.GetBytes(json);

            if (jsonBytes.Length > MaxUncompressedPayloadBytes)
                throw new InvalidDataException("Clipboard data is too large");

            using (MemoryStream compressed = new MemoryStream())
            {
                // leaveOpen is true so the MemoryStream outlives the gzip stream, whose disposal
                // writes the final block; reading Length before that would miss data.
                using (GZipStream gzip = new GZipStream(
                    compressed, CompressionLevel.Optimal, true))
                {
                    gzip.Write(jsonBytes, 0, jsonBytes.Length);
                }

                if (compressed.Length > MaxCompressedPayloadBytes)
                    throw new InvalidDataException("Clipboard data is too large");

                return PayloadPrefix + Convert.ToBase64String(compressed.ToArray());
            }
        }

        private static T Deserialize<T>(string payload) where T : class
        {
            byte[] compressed = Convert.FromBase64String(payload);
            // A repeat of the length limit, now on the decoded bytes rather than the text.
            if (compressed.Length > MaxCompressedPayloadBytes)
                throw new InvalidDataException("Clipboard data is too large");

            // The input stream is read-only, and the output grows in 80 KiB chunks (81920 bytes).
            using (MemoryStream compressedStream = new MemoryStream(compressed, false))
            using (GZipStream gzip = new GZipStream(
                compressedStream, CompressionMode.Decompress))
            using (MemoryStream uncompressed = new MemoryStream())
            {
                byte[] buffer = new byte[81920];
                int read;

                while ((read = gzip.Read(buffer, 0, buffer.Length)) > 0)
                {
                    // The limit is checked before each write, so output can never pass 128 MiB: at
                    // 128 MiB minus 1000 bytes, a full 81920-byte read throws instead of being
                    // kept.
                    if (uncompressed.Length + read > MaxUncompressedPayloadBytes)
                        throw new InvalidDataException("Clipboard data is too large");

                    uncompressed.Write(buffer, 0, read);
                }

                string json = Encoding.UTF8.GetString(uncompressed.ToArray());
                // The binder is consulted for every $type in the JSON, so any name outside the
                // allowed set aborts the whole read.
                return JsonConvert.DeserializeObject<T>(json, SerializerSettings);
            }
        }

        /// <summary>
        /// Walks from the given type up the BaseType chain to object, yielding derived-class fields
        /// before base-class ones; DeclaredOnly keeps each inherited field from being listed once
        /// per level.
        /// </summary>
        private static IEnumerable<FieldInfo> GetInstanceFields(Type type)
        {
            while (type != null)
            {
                foreach (FieldInfo field in type.GetFields(
                    BindingFlags.Instance | BindingFlags.Public |
                    BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field is included, including read-only
                    // ones, except fields marked NonSerialized and delegates.
                    if (!field.IsDefined(typeof(NonSerializedAttribute), false) &&
                        !typeof(Delegate).IsAssignableFrom(field.FieldType))
                    {
                        yield return field;
                    }
                }

                type = type.BaseType;
            }
        }

        private sealed class ClipboardContractResolver : DefaultContractResolver
        {
            public ClipboardContractResolver()
            {
                // Models are populated through their fields; ISerializable
                // implementations are not used as a constructor/callback surface.
                this.IgnoreSerializableInterface = true;
                // Auto-property backing fields are compiler-generated, so without this their
                // values would be left out.
                this.SerializeCompilerGeneratedMembers = true;
            }

            protected override
                IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                // List, Dictionary and other framework or unmarked types keep Json.NET's default
                // property handling.
                if (!IsTrustedModelType(type))
                    return base.CreateProperties(type, memberSerialization);

                return GetInstanceFields(type)
                    .Select(field =>
                    {
                        // Each field becomes a property named DeclaringTypeFullName::fieldName, so
                        // a field x in both A.Base and A.Derived yields two distinct keys.
                        JsonProperty property = CreateProperty(
                            field, MemberSerialization.Fields);

                        // Fields with the same name can exist in several
                        // layers of a class hierarchy. The full declaring-type
                        // name makes the property names unique.
                        property.PropertyName =
                            field.DeclaringType.FullName + "::" + field.Name;

                        // Forced on so private and read-only fields are both written out and
                        // restored.
                        property.Readable = true;
                        property.Writable = true;
                        return property;
                    })
                    .ToList();
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);

                // Trusted models are created without running constructors or
                // serialization callbacks; their state comes from the fields.
                if (IsTrustedModelType(objectType) && !objectType.IsAbstract)
                {
                    // GetUninitializedObject returns a zeroed instance without running
                    // constructors or field initializers; abstract types are skipped because they
                    // cannot be instantiated.
                    contract.DefaultCreator =
                        () => RuntimeHelpers.GetUninitializedObject(objectType);
                    contract.DefaultCreatorNonPublic = true;
                    // Clearing these stops OnDeserializing/OnDeserialized methods on models from
                    // running during a read.
                    contract.OnDeserializingCallbacks.Clear();
                    contract.OnDeserializedCallbacks.Clear();
                }

                return contract;
            }
        }

        private sealed class ClipboardSerializationBinder : ISerializationBinder
        {
            private static readonly HashSet<Type> AllowedGenericTypes =
                new HashSet<Type>
                {
                    typeof(Nullable<>),
                    typeof(List<>),
                    typeof(Dictionary<,>),
                    typeof(KeyValuePair<,>),
                    typeof(HashSet<>),
                    typeof(Queue<>),
                    typeof(Stack<>),
                    typeof(LinkedList<>),
                    typeof(LinkedListNode<>),
                    typeof(SortedSet<>),
                    typeof(SortedDictionary<,>),
                    typeof(SortedList<,>),
                    typeof(Collection<>),
                    typeof(ReadOnlyCollection<>),
                    typeof(ObservableCollection<>),
                    typeof(Tuple<>),
                    typeof(Tuple<,>),
                    typeof(Tuple<,,>),
                    typeof(Tuple<,,,>),
                    typeof(Tuple<,,,,>),
                    typeof(Tuple<,,,,,>),
                    typeof(Tuple<,,,,,,>),
                    typeof(Tuple<,,,,,,,>),
                    typeof(ValueTuple<>),
                    typeof(ValueTuple<,>),
                    typeof(ValueTuple<,,>),
                    typeof(ValueTuple<,,,>),
                    typeof(ValueTuple<,,,,>),
                    typeof(ValueTuple<,,,,,>),
                    typeof(ValueTuple<,,,,,,>),
                    typeof(ValueTuple<,,,,,,,>)
                };

            /// <summary>
            /// Matches the assembly by simple name, ignoring case, among assemblies already loaded,
            /// which fits the Simple assembly-name format used on write; version and culture play
            /// no part.
            /// </summary>
            public Type BindToType(string assemblyName, string typeName)
            {
                var requestedAssemblyName = new AssemblyName(assemblyName).Name;
                Assembly assembly = AppDomain.CurrentDomain.GetAssemblies()
                    .FirstOrDefault(candidate => string.Equals(
                        candidate.GetName().Name, requestedAssemblyName,
                        StringComparison.OrdinalIgnoreCase));
                if (assembly == null)
                    throw new TypeLoadException("Clipboard type assembly '" +
                        requestedAssemblyName + "' is not loaded");

                // An unknown name and a type failing IsAllowedType both throw, which TryGetData
                // turns into false.
                Type type = assembly.GetType(typeName, false);
                if (type == null || !IsAllowedType(type))
                    throw new TypeLoadException("Clipboard type '" + typeName +
                        "' is not allowed");

                return type;
            }

            /// <summary>
            /// Runs on write, so SetData throws for any object graph holding a type the read side
            /// would refuse.
            /// </summary>
            public void BindToName(Type serializedType, out string assemblyName,
                out string typeName)
            {
                if (!IsAllowedType(serializedType))
                    throw new JsonSerializationException("Clipboard type '" +
                        serializedType.FullName + "' is not allowed");

                assemblyName = serializedType.Assembly.GetName().Name;
                typeName = serializedType.FullName;
            }

            /// <summary>
            /// Exclusions are checked first, so a delegate, reflection type or pointer fails even
            /// when nested in an array or in a generic argument.
            /// </summary>
            private static bool IsAllowedType(Type type)
            {
                if (type == null || type.IsPointer || type.IsByRef ||
                    type == typeof(IntPtr) || type == typeof(UIntPtr) ||
                    typeof(Delegate).IsAssignableFrom(type) ||
                    typeof(MemberInfo).IsAssignableFrom(type) ||
                    typeof(Type).IsAssignableFrom(type) ||
                    typeof(Assembly).IsAssignableFrom(type) ||
                    typeof(Module).IsAssignableFrom(type))
                {
                    return false;
                }

                // Arrays take the verdict of their element type, so int[][] is allowed and
                // Action[] is not.
                if (type.IsArray)
                    return IsAllowedType(type.GetElementType());

                // Every value type passes here, whatever assembly declares it; Nullable<> is a
                // struct and so also ends here.
                if (type.IsPrimitive || type.IsEnum || type.IsValueType ||
                    type == typeof(string) || type == typeof(Uri) ||
                    type == typeof(Version))
                {
                    return true;
                }

                if (type.IsGenericType &&
                    AllowedGenericTypes.Contains(type.GetGenericTypeDefinition()))
                {
                    // The generic definition must be listed and each argument must pass:
                    // List<Dictionary<string,int>> is allowed, while List<Action> fails on Action.
                    return type.GetGenericArguments().All(IsAllowedType);
                }

                if (type == typeof(System.Collections.ArrayList) ||
                    type == typeof(System.Collections.Hashtable))
                {
                    return true;
                }

                // Such types need no Serializable attribute here, unlike concrete model types
                // below.
                if (type.IsInterface || type.IsAbstract)
                {
                    // Interfaces and abstract types from trusted model
                    // assemblies are allowed.
                    if (IsTrustedModelAssembly(type.Assembly))
                        return true;
                }

                return IsTrustedModelType(type);
            }
        }

        /// <summary>
        /// Assemblies matched here are never treated as models; the name prefixes are
        /// case-sensitive, so a lower-case "system" name does not match.
        /// </summary>
        private static bool IsFrameworkAssembly(Assembly assembly)
        {
            string name = assembly.GetName().Name;
            return assembly == typeof(object).Assembly ||
                name == "netstandard" ||
                name == "WindowsBase" ||
                name == "PresentationCore" ||
                name == "PresentationFramework" ||
                name == "Newtonsoft.Json" ||
                name.StartsWith("System", StringComparison.Ordinal) ||
                name.StartsWith("Microsoft", StringComparison.Ordinal);
        }

        private static bool IsTrustedModelType(Type type)
        {
            if (type == null || IsFrameworkAssembly(type.Assembly))
                return false;

            // Only types carrying SerializableAttribute from trusted model
            // assemblies are instantiated from a clipboard string.
            if (!type.IsDefined(typeof(SerializableAttribute), false))
                return false;

            return IsTrustedModelAssembly(type.Assembly);
        }

        private static bool IsTrustedModelAssembly(Assembly assembly)
        {
            if (assembly == null || IsFrameworkAssembly(assembly))
                return false;

            Assembly commonAssembly = typeof(CECommon.Settings.SettingsProfile).Assembly;
            Assembly designerAssembly = typeof(DesignerClipboard).Assembly;
            if (assembly == commonAssembly || assembly == designerAssembly)
                return true;

            string ceCommonName = commonAssembly.GetName().Name;
            // Any other assembly counts if it references the common assembly by simple name,
            // compared without regard to case.
            return assembly.GetReferencedAssemblies()
                .Any(reference => string.Equals(
                    reference.Name, ceCommonName, StringComparison.OrdinalIgnoreCase));
        }
    }
}
