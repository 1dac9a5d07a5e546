using System;

namespace CEImport.Settings
{
    /// <summary>
    /// An account whose items the import handles, through the account's rules flow. Members come
    /// with the parts that use them.
    /// </summary>
    [Serializable]
    public class BaseAccountSettings
    {
        public string Name { get; set; }

        public Rulesflow Rulesflow { get; set; } = new Rulesflow();
    }
}
