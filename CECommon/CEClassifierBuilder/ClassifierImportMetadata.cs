namespace CEClassifierBuilder
{
    /// <summary>
    /// What an import into a classifier workspace recorded of a document (in
    /// data/incoming/*/designer-import.json): the hash of its text, its group, label and source.
    /// </summary>
    public class ClassifierImportMetadata
    {
        public string Hash { get; set; }

        public string GroupId { get; set; }

        public string Label { get; set; }

        public string Source { get; set; }

        public string TextProfile { get; set; }
    }
}
