namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// Another process documents of this one are taken for, and the terms that tell them apart.
    /// </summary>
    public sealed class SelectionListConfusion
    {
        public string ProcessKey { get; set; }

        public List<string> Distinctions { get; set; } = new();
    }
}
