using VeltaRio.Settings.ExtractionTypes;

namespace SolveRia
{
    /// <summary>
    /// Editor of a script locator: its script document has the locator's name.
    /// </summary>
    public class ScriptLocatorViewModel : BaseLocatorViewModel
    {
        public ScriptLocatorViewModel(BaseLocator locator) : base(locator)
        {
        }
    }
}
