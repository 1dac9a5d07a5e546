namespace CEClassifierBuilder
{
    /// <summary>
    /// A document given to a classifier workspace for training: its label, its text, where it
    /// came from, its group (documents of one group stay in one dataset role) and how its text was
    /// prepared.
    /// </summary>
    public record ClassifierTrainingImport(string Label, string Text, string Source, string GroupId, string TextProfile);
}
