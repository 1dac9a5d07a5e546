using Xunit;

namespace Brateria.Tests.Designer.Start
{
    // Opening a configuration replaces the loaded locators (LocatorsCollection), which other
    // tests use: these run alone, after the parallel ones.
    [CollectionDefinition("Configuration file", DisableParallelization = true)]
    public class ConfigurationFileCollection
    {
    }
}
