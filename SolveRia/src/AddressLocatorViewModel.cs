using VeltaRio.Settings.ExtractionTypes;

namespace SolveRia
{
    /// <summary>
    /// Editor of the addresses a person locator finds: its results are listed as the person
    /// locator's are.
    /// </summary>
    public class AddressLocatorViewModel : PersonLocatorViewModel
    {
        public AddressLocatorViewModel(BaseLocator locator) : base(locator)
        {
        }
    }
}
