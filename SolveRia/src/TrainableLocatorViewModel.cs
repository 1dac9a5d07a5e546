using CECommon.Interfaces;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Telerik.Windows.Data;
using VeltaRio.Settings.ExtractionTypes;

namespace SolveRia
{
    /// <summary>
    /// Editor of a trainable locator: its fields (each with its locator) and the test that lists
    /// each document's field values.
    /// </summary>
    public class TrainableLocatorViewModel : BaseFormatLocatorViewModel
    {
        public TrainableLocatorViewModel(BaseLocator locator) : base(locator)
        {
            Settings.Fields.ForEach(p => Fields.Add(new LocatorTrainableFieldViewModel(p, Settings.Fields, this)));
        }

        public TrainableLocator Settings => Locator as TrainableLocator;

        public RadObservableCollection<LocatorTrainableFieldViewModel> Fields { get; } = new RadObservableCollection<LocatorTrainableFieldViewModel>();

        /// <summary>
        /// A row a tested document: its fields' first values, then the document's path.
        /// </summary>
        public List<List<IAlternative>> Results { get; } = new List<List<IAlternative>>();

        /// <summary>
        /// The grid's rows, in the order of Results: the document, then each field's value.
        /// </summary>
        public DataView DataList { get; private set; }

        protected override void ProcessTestFile()
        {
            base.ProcessTestFile();
            Results.Clear();
            Results.Add(Settings.Fields.Select(p => Settings.FieldResults(p.Id).FirstOrDefault()).Append(new CECommon.Structures.Alternative { Value = TestFileName }).ToList());
            DataTable table = new DataTable();
            table.Columns.Add("Document");
            Settings.Fields.ForEach(p => table.Columns.Add(p.Name));
            Results.ForEach(p => table.Rows.Add(p.SkipLast(1).Select(a => a?.Value).Prepend(Path.GetFileName(p.Last().Value)).ToArray()));
            DataList = table.DefaultView;
            OnPropertyChanged("Results");
            OnPropertyChanged("DataList");
        }
    }
}
