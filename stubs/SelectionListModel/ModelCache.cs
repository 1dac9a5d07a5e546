// Stand-in for the product's selection-list model engine (not the maker's code; written from its callers): a lease on the model of a folder, read afresh each time (manifest.json and catalog.json).
using System.Text.Json;

namespace CESelectionListModel
{
    public static class ModelCache
    {
        public static ModelLease Acquire(string folder)
        {
            string manifest = Path.Combine(folder, "manifest.json");
            if (!File.Exists(manifest))
                throw new FileNotFoundException("The folder holds no selection list model (manifest.json): " + folder, manifest);
            byte[] bytes = File.ReadAllBytes(manifest);
            return new ModelLease(new ModelSnapshot(JsonSerializer.Deserialize<ModelManifest>(bytes, ModelJson.Options), ModelJson.Hash(bytes), File.ReadAllBytes(Path.Combine(folder, "catalog.json"))));
        }
    }
}
