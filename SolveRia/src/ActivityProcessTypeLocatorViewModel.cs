/*
 * Lets the user pick the locator that supplies a process type value. The choice is written
 * straight into the ActivityProcessTypeLocator settings, and the parent is told its Name changed.
 */
using CECommon.Settings;
using CECommonUI;
using System.Collections.Generic;
using System.Linq;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;

namespace SolveRia
{
    /// <summary>
    /// Edits a value found by a locator: the locator, among all locators.
    /// </summary>
    public class ActivityProcessTypeLocatorViewModel : TreeViewItemViewModel
    {
        public ActivityProcessTypeLocatorViewModel(TreeViewItemViewModel parent, ActivityProcessTypeLocator type)
            : base(parent, false)
        {
            Settings = type;
        }

        public ActivityProcessTypeLocator Settings { get; }

        /// <summary>
        /// Rebuilt on each read and sorted by name; derived editors override it to filter the list.
        /// </summary>
        public virtual List<BaseLocator> LocatorsList => LocatorsCollection.AllItems.OrderBy(p => p.Name).ToList();

        public BaseLocator SelectedLocator
        {
            // A stored locator that is not a BaseLocator reads as null here.
            get { return Settings.Locator as BaseLocator; }
            set
            {
                Settings.Locator = value;
                OnPropertyChanged(nameof(SelectedLocator));
                Parent?.OnPropertyChanged(nameof(Name));
            }
        }
    }
}
