/*
 * Holds the training settings, defaulting to a combined classifier in balanced mode with
 * three-fold cross-validation.
 */
using FREngine;

namespace CEClassBuilder
{
    public class TrainingOptions
    {
        public ClassifierTypeEnum ClassifierType = ClassifierTypeEnum.CT_Combined;
        public TrainingModeEnum TrainingMode = TrainingModeEnum.TM_Balanced;
        public bool AllowCrossValidation = true;
        public int FoldsCount = 3;
    }
}
