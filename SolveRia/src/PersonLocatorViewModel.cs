using CECommon.Interfaces;
using System.Collections.Generic;
using System.Data;
using System.IO;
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

        /// <summary>
        /// The grid's rows, in the order of Results: the document, the page of its first person
        /// (which the view opens) and the persons.
        /// </summary>
        public DataView DataList { get; private set; }

        protected override void ProcessTestFile()
        {
            base.ProcessTestFile();
            Results.Clear();
            Results.Add(new PersonLocatorResult { FullPath = TestFileName, Alternatives = Alternatives.Select(p => p.Alternative).ToList() });
            Results.Last().Alternatives.ForEach(p => p.DescriptionValue = "Person");
            DataTable table = new DataTable();
            table.Columns.Add("Document");
            table.Columns.Add("Page", typeof(int));
            table.Columns.Add("Persons");
            Results.ForEach(p => table.Rows.Add(Path.GetFileName(p.FullPath), p.Alternatives.FirstOrDefault()?.PageIndex ?? 0, string.Join("; ", p.Alternatives.Select(a => a.Value))));
            DataList = table.DefaultView;
            OnPropertyChanged("Results");
            OnPropertyChanged("DataList");
        }
    }
}
