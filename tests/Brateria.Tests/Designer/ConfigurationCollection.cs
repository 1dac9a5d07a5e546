using Xunit;

// The loaded configuration's collections (CEBaseSettings, LocatorsCollection, DatabasesCollection,
// ProfilesCollection) are static and shared by most tests: no two collections run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Brateria.Tests.Designer
{
    /// <summary>
    /// Tests that load or use the loaded configuration (CEBaseSettings, LocatorsCollection), which
    /// is static: they run alone, after the others.
    /// </summary>
    [CollectionDefinition("Configuration", DisableParallelization = true)]
    public class ConfigurationCollection
    {
    }
}
