// Stand-in for the interfaces and enums of ABBYY FineReader Engine (COM interop namespace FREngine):
// only the members the class builder and the designer call. The engine itself is not here; see Engine.cs.
namespace FREngine
{
    public enum ClassifierTypeEnum { CT_Image = 1, CT_Text = 2, CT_Combined = 3 }

    public enum TrainingModeEnum { TM_Balanced, TM_Precision, TM_Recall }

    public enum CheckmarkTypeEnum { CMT_Square, CMT_Circle, CMT_Empty }

    public enum FieldMarkingTypeEnum { FMT_SimpleText, FMT_UnderlinedText, FMT_TextInFrame, FMT_GreyBoxes, FMT_CharFrames, FMT_CombInFrame }
    public enum LicenseCounterTypeEnum { LCT_PAGE, LCT_DOCUMENT }

    public interface IEngineLoader
    {
        IEngine InitializeEngine(string customerProjectId, string licensePath, string licensePassword, string frDocumentsFolder, string dataFolder, bool isSharedCpuCoresMode);
        void ExplicitlyUnload();
    }

    public interface IEngine
    {
        IClassificationEngine CreateClassificationEngine();
        IFRDocument CreateFRDocument();
        ILicense CurrentLicense { get; }
    }

    public interface ILicense
    {
        string SerialNumber { get; }
        int AvailableEngineModules { get; }
        int get_VolumeRefreshingPeriod(LicenseCounterTypeEnum counterType);
        int get_Volume(LicenseCounterTypeEnum counterType);
        int get_VolumeRemaining(LicenseCounterTypeEnum counterType);
    }

    public interface IFRDocument
    {
        void AddImageFile(string imagePath, object prepareMode = null, object pageIndices = null);
    }

    public interface IClassificationEngine
    {
        ITrainingData CreateTrainingData();
        IClassificationObject CreateObjectFromDocument(IFRDocument document);
        ITrainer CreateTrainer();
    }

    public interface IClassificationObject
    {
        int SuitableClassifiers { get; }
        string Description { get; set; }
    }

    public interface ICategory
    {
        string CategoryLabel { get; }
        IClassificationObjects Objects { get; }
    }

    public interface IClassificationObjects
    {
        void Add(IClassificationObject classificationObject);
    }

    public interface ICategories : IEnumerable<ICategory>
    {
        ICategory AddNew(string label);
    }

    public interface ITrainingData
    {
        ICategories Categories { get; }
        void SaveToFile(string fileName);
        void LoadFromFile(string fileName);
    }

    public interface ITrainingParams
    {
        int ClassifierType { get; set; }
        TrainingModeEnum TrainingMode { get; set; }
    }

    public interface IValidationParams
    {
        bool ShouldPerformValidation { get; set; }
        int FoldsCount { get; set; }
    }

    public interface ITrainer
    {
        ITrainingParams TrainingParams { get; }
        IValidationParams ValidationParams { get; }
        ITrainingResults TrainModel(ITrainingData trainingData);
    }

    public interface ITrainingResult
    {
        IModel Model { get; }
    }

    public interface ITrainingResults
    {
        ITrainingResult this[int index] { get; }
    }

    public interface IModel
    {
        void SaveToFile(string fileName);
    }
}
