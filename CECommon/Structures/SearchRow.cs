namespace CECommon.Structures
{
    /// <summary>
    /// The row the search values are typed into.
    /// </summary>
    public class SearchRow : BaseRow
    {
        /// <summary>
        /// One value per column: the initial value at that position, or empty.
        /// </summary>
        public SearchRow(int columnCount, List<string> initialValues)
        {
            for (int i = 0; i < columnCount; i++)
            {
                Results.Add(i < initialValues.Count ? initialValues[i] : "");
            }
        }
    }
}
