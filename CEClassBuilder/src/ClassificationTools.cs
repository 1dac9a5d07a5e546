/*
 * Turns engine enum values into display text, formats the training/test split for a given fold
 * count, and builds the sample folder paths. ImagesFolder is worked out once from the samples
 * folder and kept in a static field. The training, production and model folders are each built on
 * top of it every time they are read.
 */
using FREngine;
using System.IO;

namespace CEClassBuilder
{
    internal class ClassificationTools
    {
        public static string GetClassifierTypeAsString(ClassifierTypeEnum classifierType)
        {
            switch (classifierType)
            {
                case ClassifierTypeEnum.CT_Image:
                    return "Image";
                case ClassifierTypeEnum.CT_Text:
                    return "Text";
                case ClassifierTypeEnum.CT_Combined:
                    return "Image; Text";
            }

            // Values the switch does not list return this text rather than throwing.
            return "Invalid enum value";
        }

        public static string GetTrainingModeAsString(TrainingModeEnum trainingMode)
        {
            switch (trainingMode)
            {
                case TrainingModeEnum.TM_Balanced:
                    return "Balanced";
                case TrainingModeEnum.TM_Precision:
                    return "Precision";
                case TrainingModeEnum.TM_Recall:
                    return "Recall";
            }

            return "Invalid enum value";
        }

        public static string GetTrainingTestProportion(int foldsCount)
        {
            // Zero is caught here because the division below would otherwise fail.
            if (foldsCount == 0)
                return "Undefined";

            // Integer division rounds down: three folds give a test share of 33, so the result is
            // "67% / 33%".
            var test = 100 / foldsCount;
            return string.Format("{0}% / {1}%", 100 - test, test);
        }

        public static string ImagesFolder
        {
            get
            {
                // An empty field means the path has not been built yet, so the combine runs only
                // on the first read.
                if (imagesFolder.Length == 0)
                    imagesFolder = Path.Combine(FreConfig.GetSamplesFolder(), @"SampleImages\Classification");

                return imagesFolder;
            }
        }

        public static string ForTrainingFolder
        {
            get
            {
                return Path.Combine(ImagesFolder, @"Text Classifier\Train");
            }
        }

        public static string ForClassificationFolder
        {
            get
            {
                return Path.Combine(ImagesFolder, @"Text Classifier\Production");
            }
        }

        public static string ModelFolder
        {
            get
            {
                return Path.Combine(ImagesFolder, @"Classifier Models");
            }
        }

        static string imagesFolder = "";
    }
}
