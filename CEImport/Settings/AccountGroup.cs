using System;
using CECommon.Interfaces;

namespace CEImport.Settings
{
    /// <summary>
    /// A named group of accounts.
    /// </summary>
    [Serializable]
    public class AccountGroup : ISettingsObject
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
