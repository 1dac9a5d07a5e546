using Xunit;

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
