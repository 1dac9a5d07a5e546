namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// A document as the matcher sees it: its text by channel (page1, page2, page3, remaining) and
    /// what is known about it.
    /// </summary>
    public sealed class SelectionListDocument
    {
        public string FileName { get; set; }

        public string OriginalPath { get; set; }

        public string Metadata { get; set; }

        public string ActorId { get; set; }

        public string SelectionListId { get; set; }

        public DateTime? DocumentDate { get; set; }

        public Dictionary<string, string> Channels { get; set; } = new();
    }
}
