using System;

namespace CEActSort.Settings
{
    /// <summary>
    /// A sort key: a field, or a fixed value, with the value used when the field is empty.
    /// </summary>
    [Serializable]
    public class SortField
    {
        public string Name { get; set; }

        public string FixedValue { get; set; }

        public string DefaultValue { get; set; }

        public bool IsDescending { get; set; }
    }
}
