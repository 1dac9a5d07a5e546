using System.IO;

namespace SolveRia
{
    public sealed partial class SelectionListModelLocatorViewModel
    {
        /// <summary>
        /// Lists the model versions: the folders under the model root that hold a manifest.json,
        /// newest name first. The status tells when there are none or the chosen one is not among
        /// them.
        /// </summary>
        public void RefreshModelVersions()
        {
            string root = Settings.ResolvePath(ModelRoot);
            ModelVersions = string.IsNullOrWhiteSpace(root) || !Directory.Exists(root)
                ? Array.Empty<KeyValuePair<string, string>>()
                : Directory.GetDirectories(root).Where(p => File.Exists(Path.Combine(p, "manifest.json"))).Select(p => Path.GetFileName(p))
                    .OrderByDescending(p => p, StringComparer.OrdinalIgnoreCase).Select(p => new KeyValuePair<string, string>(p, p)).ToList();
            ModelVersionsStatus = ModelVersions.Count == 0 ? "No model version under the model root."
                : string.IsNullOrWhiteSpace(ModelVersion) || ModelVersions.Any(p => p.Key == ModelVersion) ? "" : "Model version " + ModelVersion + " is not under the model root.";
            OnPropertyChanged(nameof(ModelVersions));
            OnPropertyChanged(nameof(ModelVersionsStatus));
        }
    }
}
