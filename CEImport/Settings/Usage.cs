namespace CEImport.Settings
{
    /// <summary>
    /// The documents and processes counted against a licence in one period (Date, e.g. "2024-05").
    /// </summary>
    public class Usage
    {
        public string Date { get; set; }

        public int DocCountOneTime { get; set; }

        public int DocCountYearlyStats { get; set; }

        public int ProcessCountOneTime { get; set; }

        public int ProcessCountYearlyStats { get; set; }
    }
}
