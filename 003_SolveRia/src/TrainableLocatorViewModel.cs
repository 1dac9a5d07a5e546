using CECommon.Interfaces;
using System.Collections.Generic;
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

        protected override void ProcessTestFile()
        {
            base.ProcessTestFile();
            Results.Clear();
            Results.Add(Settings.Fields.Select(p => Settings.FieldResults(p.Id).FirstOrDefault()).Append(new CECommon.Structures.Alternative { Value = TestFileName }).ToList());
            OnPropertyChanged("Results");
        }
    }
}
