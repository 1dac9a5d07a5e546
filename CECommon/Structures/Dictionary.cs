using System;

namespace CECommon.Structures
{
    /// <summary>
    /// A list of values patterns and anchors can look for. Members come with the parts that use
    /// them.
    /// </summary>
    [Serializable]
    public class Dictionary : BaseDataset
    {
    }
}
