using System;

namespace CECommon.Structures
{
    /// <summary>
    /// A data set (dictionary or database) patterns and locators look values up in. Members come
    /// with the parts that use them.
    /// </summary>
    [Serializable]
    public abstract class BaseDataset
    {
    }
}
