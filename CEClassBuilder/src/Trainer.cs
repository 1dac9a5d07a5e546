/*
 * Builds a text-classification model from folders of PDF files, using the FREngine classification
 * engine held by EngineHolder. InitializeTrainingData turns each top-level subfolder of the
 * training folder into a category and each PDF in it into a training object. LoadTrainingData
 * fills the same training-data object from a file instead. Train copies TrainingOptions onto a
 * lazily created trainer and trains on that shared training data. It then writes the training data
 * and the first resulting model to temporary files and moves them over the final files.
 */
using System;

using System.IO;


using VeltaRio.Settings.ExtractionTypes;

using FREngine;
using CECommon.Structures;

namespace CEClassBuilder
{
    public class Trainer
    {

        #region Class required objects
        private IProgress<ProgressMessage> progress;
        private ClassLocator locator;
        private EngineHolder engineHolder;
        /// <summary>
        /// Created on first access through TrainingData, so loading, initializing and training all
        /// use one instance.
        /// </summary>
        private ITrainingData trainingData;
        private ITrainer trainer;
        private ITrainingResults trainingResults;
        #endregion

        #region Public fields
        /// <summary>
        /// Train reads these values each time it runs, so change them before calling Train.
        /// </summary>
        public TrainingOptions TrainingOptions = new TrainingOptions();
        #endregion

        public Trainer(IProgress<ProgressMessage> progress, ClassLocator loc)
        {
            this.progress = progress;
            this.locator = loc;
            this.engineHolder = EngineHolder.Holder;
        }

        public ITrainingData TrainingData
        {
            get
            {
                if (trainingData == null)
                    trainingData = engineHolder.ClassificationEngine.CreateTrainingData();
                return trainingData;
            }
        }

        public void InitializeTrainingData()
        {
            progress.Report(new ProgressMessage("Examining training folder : " + locator.ModelTrainingFolder));
            // Only immediate subfolders become categories, named after the folder; files in the
            // root or in nested folders are not read.
            var categoriesFolders = Directory.GetDirectories(locator.ModelTrainingFolder, "*.*", SearchOption.TopDirectoryOnly);
            foreach (string folder in categoriesFolders)
            {
                DirectoryInfo dirInfo = new DirectoryInfo(folder);
                progress.Report(new ProgressMessage("Adding new category: " + dirInfo.Name));
                var category = TrainingData.Categories.AddNew(dirInfo.Name);

                // Only *.pdf files directly inside the category folder are added; i starts at 1,
                // so messages read "1 of N" through "N of N".
                var files = dirInfo.GetFiles("*.pdf");
                int itemCount = files.Length;
                int i = 1;
                foreach (FileInfo fileInfo in files)
                {
                    progress.Report(new ProgressMessage($"Adding file {i++} of {itemCount} to category: {dirInfo.Name}"));
                    try
                    {
                        var frDoc = engineHolder.Engine.CreateFRDocument();
                        frDoc.AddImageFile(fileInfo.FullName);
                        var frObject = engineHolder.ClassificationEngine.CreateObjectFromDocument(frDoc);
                        // A document usable only by the image classifier is rejected by throwing,
                        // and the catch reports it, so one bad file skips just that file and the
                        // loop continues.
                        if (frObject.SuitableClassifiers == (int)ClassifierTypeEnum.CT_Image)
                            throw new Exception(string.Format("File {0} doesn't contain information for text classifiers.", fileInfo));

                        // The full source path is kept as the object's Description.
                        frObject.Description = fileInfo.FullName;
                        category.Objects.Add(frObject);
                    }
                    catch (Exception ex)
                    {
                        progress.Report(new ProgressMessage($"Error adding file {fileInfo}: {ex.Message} - {ex.StackTrace}", 0, ProgressTypes.Error));
                    }
                }
            }
        }

        public void SaveTrainingData(string fileName)
        {
            TrainingData.SaveToFile(fileName);
        }
        public void LoadTrainingData(string fileName)
        {
            TrainingData.LoadFromFile(fileName);
        }

        public void Train()
        {
            // getTrainer returns the same cached trainer on every call, so all these settings land
            // on the object that TrainModel then uses.
            getTrainer().TrainingParams.ClassifierType = (int)TrainingOptions.ClassifierType;

            getTrainer().TrainingParams.TrainingMode = TrainingOptions.TrainingMode;

            getTrainer().ValidationParams.ShouldPerformValidation = TrainingOptions.AllowCrossValidation;
            getTrainer().ValidationParams.FoldsCount = TrainingOptions.FoldsCount;

            progress.Report(new ProgressMessage("Training model..."));
            trainingResults = getTrainer().TrainModel(TrainingData);

            // The training data is saved as TrainingData.otd_tmp and then moved, with overwrite,
            // to TrainingData.otd, so an existing file is replaced only after the save completes.
            var tempFileName = Path.Combine(locator.ModelTrainingFolder, "TrainingData.otd_tmp");
            // The model is written to ModelFileName with the ".ocm" extension, for example
            // "Invoices.ocm" for "Invoices.ocm" or "Invoices.model".
            var tempModelFileName = Path.ChangeExtension(locator.ModelFileName, ".ocm_tmp");
            
            progress.Report(new ProgressMessage($"Storing training data to {tempFileName}"));
            TrainingData.SaveToFile(tempFileName);

            progress.Report(new ProgressMessage($"Updating existing training data at {Path.ChangeExtension(tempFileName, ".otd")}"));
            File.Move(tempFileName, Path.ChangeExtension(tempFileName, ".otd"), true);

            progress.Report(new ProgressMessage($"Storing trained model to {tempModelFileName}"));
            // Only the model from the first training result is saved.
            trainingResults[0].Model.SaveToFile(tempModelFileName);

            progress.Report(new ProgressMessage($"Updating existing model at {Path.ChangeExtension(tempModelFileName, ".ocm")}"));
            // An empty marker file exists while the model is swapped in; for "Invoices.ocm_tmp"
            // the marker is "Invoices.ocm.bsy". If the move throws, the marker is left in place.
            File.WriteAllText(Path.ChangeExtension(tempModelFileName, ".ocm.bsy"), "");
            File.Move(tempModelFileName, Path.ChangeExtension(tempModelFileName, ".ocm"), true);
            File.Delete(Path.ChangeExtension(tempModelFileName, ".ocm.bsy"));
        }

        /// <summary>
        /// Creates the trainer on first use and caches it for later calls.
        /// </summary>
        private ITrainer getTrainer()
        {
            if (trainer == null)
                trainer = engineHolder.ClassificationEngine.CreateTrainer();
            return trainer;
        }

    }
}
