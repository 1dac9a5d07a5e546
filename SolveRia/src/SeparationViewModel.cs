/*
 * Binds a separation profile's settings. The plain properties write straight into the profile cast
 * to SeparationSettings and raise PropertyChanged. The locator is stored only as an id and is
 * turned back into a locator by searching the shared locators collection on each read.
 * SeparationTypesList and LocatorsList supply the choices for SeparationType and SelectedLocator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CEActSeparation.Settings;
using CECommon;
using CECommon.Settings;
using CECommonUI;
using VeltaRio.Settings;
using VeltaRio.Settings.ExtractionTypes;

namespace SolveRia
{
    /// <summary>
    /// View model of a separation profile: where documents are separated, on the locator
    /// chosen from the configuration's locators or on pages.
    /// </summary>
    public class SeparationViewModel : SettingsProfileViewModel
    {
        public SeparationViewModel(SettingsProfile selectedProfile, TreeViewItemViewModel parent) : base(selectedProfile, parent)
        {
        }

        public SeparationSettings Settings
        {
            get { return (SeparationSettings)SelectedProfile; }
        }

        public SeparationTypes SeparationType
        {
            get { return Settings.SeparationType; }
            set
            {
                Settings.SeparationType = value;
                OnPropertyChanged("SeparationType");
            }
        }

        public IEnumerable<KeyValuePair<string, string>> SeparationTypesList
        {
            get { return EnumHelper.GetAllValuesAndDescriptions<SeparationTypes>(); }
        }

        /// <summary>
        /// A new list is built on each read, ordered by name, so it shows the collection as it is
        /// at the time of that read.
        /// </summary>
        public List<BaseLocator> LocatorsList
        {
            get { return LocatorsCollection.AllItems.OrderBy(p => p.Name).ToList(); }
        }

        public BaseLocator SelectedLocator
        {
            // Returns null when no locator in the collection has the stored id, for example after
            // the id was set to Guid.Empty.
            get { return LocatorsCollection.AllItems.FirstOrDefault(p => p.Id.Equals(Settings.LocatorId)); }
            set
            {
                // Clearing the choice with null stores Guid.Empty, which the getter then resolves
                // to no locator.
                Settings.LocatorId = value?.Id ?? Guid.Empty;
                OnPropertyChanged("SelectedLocator");
            }
        }

        public bool IsFirstPageSeparator
        {
            get { return Settings.IsFirstPageSeparator; }
            set
            {
                Settings.IsFirstPageSeparator = value;
                OnPropertyChanged("IsFirstPageSeparator");
            }
        }

        public bool IsCreateNewDocuments
        {
            get { return Settings.IsCreateNewDocuments; }
            set
            {
                Settings.IsCreateNewDocuments = value;
                OnPropertyChanged("IsCreateNewDocuments");
            }
        }

        public int PagesToRemove
        {
            get { return Settings.PagesToRemove; }
            set
            {
                Settings.PagesToRemove = value;
                OnPropertyChanged("PagesToRemove");
            }
        }

        public int Step
        {
            get { return Settings.Step; }
            set
            {
                Settings.Step = value;
                OnPropertyChanged("Step");
            }
        }

        /// <summary>
        /// The value is kept as the text that was entered; nothing here parses or checks it.
        /// </summary>
        public string PagesIndices
        {
            get { return Settings.PagesIndices; }
            set
            {
                Settings.PagesIndices = value;
                OnPropertyChanged("PagesIndices");
            }
        }
    }
}
