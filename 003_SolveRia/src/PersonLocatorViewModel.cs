using CECommon.Interfaces;
using System.Collections.Generic;
using System.Linq;
using VeltaRio.Settings.ExtractionTypes;

namespace SolveRia
{
    /// <summary>
    /// Editor of a person locator: the NLP model and the test that lists the persons found.
    /// </summary>
    public class PersonLocatorViewModel : BaseLocatorViewModel
    {
        public PersonLocatorViewModel(BaseLocator locator) : base(locator)
        {
        }

        public PersonLocator Settings => Locator as PersonLocator;

        public string ModelFolder
        {
            get { return Settings.ModelFolder; }
            set { Settings.ModelFolder = value; OnPropertyChanged("ModelFolder"); }
        }

        /// <summary>
        /// A row a tested document: its path and the persons found.
        /// </summary>
        public List<PersonLocatorResult> Results { get; } = new List<PersonLocatorResult>();

        protected override void ProcessTestFile()
        {
            base.ProcessTestFile();
            Results.Clear();
            Results.Add(new PersonLocatorResult { FullPath = TestFileName, Alternatives = Alternatives.Select(p => p.Alternative).ToList() });
            Results.Last().Alternatives.ForEach(p => p.DescriptionValue = "Person");
            OnPropertyChanged("Results");
        }
    }
}
