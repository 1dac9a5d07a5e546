namespace CECommon.Structures
{
    /// <summary>
    /// A file found for an import.
    /// </summary>
    public class CEFileInfo
    {
        public CEFileInfo(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; set; }
    }
}
