using System.ComponentModel;
using CECommon;
using Xunit;

namespace Brateria.Tests.CommonUI
{
    // The context-menu field groups and selection lists of CECommonUI list enum values through
    // EnumHelper: Key is the value's name, Value the text shown and inserted.
    public class CommonUITests
    {
        private enum Fields
        {
            CEFirst,
            [Description("Second field")]
            CESecond
        }

        [Fact]
        public void EnumValuesListedWithDescriptionOrName()
        {
            Assert.Equal(new[]
            {
                new KeyValuePair<string, string>("CEFirst", "CEFirst"),
                new KeyValuePair<string, string>("CESecond", "Second field")
            }, EnumHelper.GetAllValuesAndDescriptions<Fields>());
        }
    }
}
