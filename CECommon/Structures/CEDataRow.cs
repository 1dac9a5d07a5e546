using System.Collections.Generic;

namespace CECommon.Structures
{
    /// <summary>
    /// A row of values shown in a grid, a value a column.
    /// </summary>
    public class CEDataRow
    {
        public List<string> Values { get; set; } = new List<string>();
    }
}
