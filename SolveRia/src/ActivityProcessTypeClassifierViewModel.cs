/*
 * Narrows the locator editor to classification. The locators offered are only classification
 * locators and class locators, and MinConfidence is written into the classifier settings, which
 * the base editor also holds.
 */
using CECommon.Interfaces;
using CECommon.Settings;
using CECommonUI;
using System.Collections.Generic;
using System.Linq;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;

namespace SolveRia
{
    /// <summary>
    /// Edits a value a classification locator gives: the locator, among the classification
    /// locators, and the least confidence.
    /// </summary>
    public class ActivityProcessTypeClassifierViewModel : ActivityProcessTypeLocatorViewModel
    {
        public ActivityProcessTypeClassifierViewModel(TreeViewItemViewModel parent, ActivityProcessTypeClassifier type)
            : base(parent, type)
        {
        }

        public new ActivityProcessTypeClassifier Settings => base.Settings as ActivityProcessTypeClassifier;

        /// <summary>
        /// Rebuilt on each read and sorted by name; a locator passes if it implements
        /// IClassificationLocator or is a ClassLocator.
        /// </summary>
        public override List<BaseLocator> LocatorsList => LocatorsCollection.AllItems.Where(p => p is IClassificationLocator || p is ClassLocator).OrderBy(p => p.Name).ToList();

        public int MinConfidence
        {
            get { return Settings.MinConfidence; }
            set
            {
                Settings.MinConfidence = value;
                OnPropertyChanged(nameof(MinConfidence));
                // Tells the parent its Name changed, so a label built from these settings is read
                // again.
                Parent?.OnPropertyChanged(nameof(Name));
            }
        }
    }
}
