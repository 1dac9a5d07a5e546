// Stand-in for ABBYY FineReader Engine (loaded out of process through OutprocLoaderClass). The engine
// is not served; this plain replacement lets the class builder run: a document's samples are the text
// layer of its PDF pages (PdfPig), training data and models are written to and read from JSON files.
// The engine's licence stays in force: InitializeEngine refuses, as no engine licence can be verified
// here; the tests make the Engine themselves.
using System.Collections;
using System.Text.Json;
using UglyToad.PdfPig;

namespace FREngine
{
    public class OutprocLoaderClass : IEngineLoader
    {
        /// <summary>
        /// Refuses whatever project id and licence it is given: this stand-in cannot verify an
        /// engine licence.
        /// </summary>
        public IEngine InitializeEngine(string customerProjectId, string licensePath, string licensePassword, string frDocumentsFolder, string dataFolder, bool isSharedCpuCoresMode)
            => throw new InvalidOperationException("The engine license is not accepted: this stand-in cannot verify an engine license.");

        public void ExplicitlyUnload()
        {
        }
    }

    internal class Engine : IEngine, IClassificationEngine
    {
        public IClassificationEngine CreateClassificationEngine() => this;

        public IFRDocument CreateFRDocument() => new FRDocument();

        /// <summary>
        /// The stand-in holds no engine licence: there is none to show.
        /// </summary>
        public ILicense CurrentLicense => null;

        public ITrainingData CreateTrainingData() => new TrainingData();

        public ITrainer CreateTrainer() => new Trainer();

        public IClassificationObject CreateObjectFromDocument(IFRDocument document)
        {
            string text = ((FRDocument)document).Text.ToString();
            return new ClassificationObject
            {
                Text = text,
                SuitableClassifiers = (int)(string.IsNullOrWhiteSpace(text) ? ClassifierTypeEnum.CT_Image : ClassifierTypeEnum.CT_Combined)
            };
        }
    }

    internal class FRDocument : IFRDocument
    {
        public System.Text.StringBuilder Text { get; } = new();

        public void AddImageFile(string imagePath, object prepareMode = null, object pageIndices = null)
        {
            using PdfDocument pdf = PdfDocument.Open(imagePath);
            foreach (var page in pdf.GetPages())
                Text.AppendLine(page.Text);
        }
    }

    internal class ClassificationObject : IClassificationObject
    {
        public int SuitableClassifiers { get; set; }
        public string Description { get; set; }
        public string Text { get; set; }
    }

    internal class Category : ICategory, IClassificationObjects
    {
        public string CategoryLabel { get; set; }
        public List<ClassificationObject> Samples { get; set; } = new();

        [System.Text.Json.Serialization.JsonIgnore]
        public IClassificationObjects Objects => this;

        public void Add(IClassificationObject classificationObject) => Samples.Add((ClassificationObject)classificationObject);
    }

    internal class TrainingData : ITrainingData, ICategories
    {
        public List<Category> Items { get; set; } = new();

        public ICategories Categories => this;

        public ICategory AddNew(string label)
        {
            var category = new Category { CategoryLabel = label };
            Items.Add(category);
            return category;
        }

        public void SaveToFile(string fileName) => File.WriteAllText(fileName, JsonSerializer.Serialize(Items));

        public void LoadFromFile(string fileName) => Items = JsonSerializer.Deserialize<List<Category>>(File.ReadAllText(fileName));

        public IEnumerator<ICategory> GetEnumerator() => Items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    internal class Trainer : ITrainer, ITrainingParams, IValidationParams, ITrainingResults, ITrainingResult
    {
        private Model model;

        public ITrainingParams TrainingParams => this;
        public IValidationParams ValidationParams => this;
        public int ClassifierType { get; set; }
        public TrainingModeEnum TrainingMode { get; set; }
        public bool ShouldPerformValidation { get; set; }
        public int FoldsCount { get; set; }

        public ITrainingResults TrainModel(ITrainingData trainingData)
        {
            model = new Model
            {
                ClassifierType = ClassifierType,
                TrainingMode = TrainingMode.ToString(),
                Categories = ((TrainingData)trainingData).Items.ToDictionary(c => c.CategoryLabel, c => c.Samples.Count)
            };
            return this;
        }

        public ITrainingResult this[int index] => this;

        public IModel Model => model;
    }

    internal class Model : IModel
    {
        public int ClassifierType { get; set; }
        public string TrainingMode { get; set; }
        /// <summary>Category label and its number of samples.</summary>
        public Dictionary<string, int> Categories { get; set; }

        public void SaveToFile(string fileName) => File.WriteAllText(fileName, JsonSerializer.Serialize(this));
    }
}
