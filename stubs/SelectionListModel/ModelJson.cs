// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): JSON reading and SHA-256 hashes.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace CESelectionListModel
{
    public static class ModelJson
    {
        public static JsonSerializerOptions Options { get; } = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, PropertyNamingPolicy = JsonNamingPolicy.CamelCase, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

        public static T Read<T>(string path) => JsonSerializer.Deserialize<T>(File.ReadAllBytes(path), Options);

        /// <summary>
        /// Lowercase hex SHA-256 of the bytes (of a text: of its UTF-8 bytes).
        /// </summary>
        public static string Hash(byte[] bytes) => Convert.ToHexString(SHA256.HashData(bytes)).ToLowerInvariant();

        public static string Hash(string text) => Hash(Encoding.UTF8.GetBytes(text ?? ""));
    }
}
