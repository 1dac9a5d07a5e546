using System;
using CECommon.Interfaces;

namespace CECommon.Settings
{
    /// <summary>
    /// The values a locator finds in the document; the locator is kept by its id.
    /// </summary>
    [Serializable]
    public class ActivityProcessTypeLocator : ActivityProcessType
    {
        /// <summary>
        /// Finds a locator by id; set by the library that holds the locators.
        /// </summary>
        public static Func<Guid, ILocator> FindLocator { get; set; }

        public Guid LocatorId { get; set; }

        public ILocator Locator
        {
            get => FindLocator?.Invoke(LocatorId);
            set => LocatorId = value?.Id ?? Guid.Empty;
        }
    }
}
