/*
 * Reads the whole file as bytes once, deserializes those bytes, checks them against the given
 * catalog and returns them with the SHA-256 of the same bytes, so the hash always matches exactly
 * what was parsed.
 */
using System.Security.Cryptography;
using System.Text.Json;

namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// Reads a preselection file (JSON): the rules that narrow a catalog's processes, made for one
    /// catalog (its id, and when given its SHA-256), with an optional calibration.
    /// </summary>
    public static class SelectionListPreselectionLoader
    {
        /// <summary>
        /// Property names match regardless of case, so "catalogId" and "CatalogId" both fill
        /// CatalogId.
        /// </summary>
        private static readonly JsonSerializerOptions Options = new() { PropertyNameCaseInsensitive = true };

        public static SelectionListPreselectionSnapshot Load(string path, SelectionListCatalog catalog, string catalogSha256)
        {
            byte[] bytes = File.ReadAllBytes(path);
            // A file whose JSON is the literal null deserializes to null and is rejected here.
            SelectionListPreselection preselection = JsonSerializer.Deserialize<SelectionListPreselection>(bytes, Options)
                ?? throw new InvalidDataException("Preselection file is empty.");
            // A blank CatalogId skips the check; the ids are compared ignoring case.
            if (!string.IsNullOrWhiteSpace(preselection.CatalogId) && !string.Equals(preselection.CatalogId, catalog.CatalogId, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException($"Preselection is for catalog '{preselection.CatalogId}', not '{catalog.CatalogId}'.");
            // Hex hashes are compared ignoring case, so upper- and lower-case digits both match; a
            // blank hash skips the check.
            if (!string.IsNullOrWhiteSpace(preselection.CatalogSha256) && !string.Equals(preselection.CatalogSha256, catalogSha256, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException("Preselection was made for another version of the catalog.");
            // The hash is of the preselection file itself, as lower-case hex, not of the catalog.
            return new SelectionListPreselectionSnapshot { Catalog = preselection, Sha256 = Convert.ToHexString(SHA256.HashData(bytes)).ToLowerInvariant() };
        }
    }
}
