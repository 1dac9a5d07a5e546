using System;
using System.Collections.Generic;
using System.Linq;
using CECommon.Interfaces;
using VeltaRio.Settings.ExtractionTypes;

namespace VeltaRio.Settings
{
    /// <summary>
    /// The locators of the loaded configuration; locators refer to each other by id.
    /// </summary>
    public static class LocatorsCollection
    {
        public static List<BaseLocator> AllItems { get; set; } = new List<BaseLocator>();

        /// <summary>
        /// The classification locators of the configuration (each is also in AllItems).
        /// </summary>
        public static List<BaseLocator> ClassLocators { get; set; } = new List<BaseLocator>();

        public static ILocator GetItem(Guid id)
        {
            return AllItems.FirstOrDefault(p => p.Id.Equals(id));
        }

        /// <summary>
        /// Adds a locator. When its id is taken, it is added with a new id if duplicateIfExists
        /// is set and left out otherwise, so that the existing locator stays.
        /// </summary>
        public static void AddItemGlobal(BaseLocator locator, bool duplicateIfExists)
        {
            if (AllItems.Any(p => p.Id.Equals(locator.Id)))
            {
                if (!duplicateIfExists)
                    return;
                locator.Id = Guid.NewGuid();
            }
            AllItems.Add(locator);
        }

        /// <summary>
        /// Puts the locator in the place of the one with its id, or adds it when there is none.
        /// </summary>
        public static void ReplaceItemGlobal(BaseLocator locator)
        {
            int index = AllItems.FindIndex(p => p.Id.Equals(locator.Id));
            if (index < 0)
                AllItems.Add(locator);
            else
                AllItems[index] = locator;
        }
    }
}
