namespace VeltaRio.Settings.ExtractionTypes.SelectionList
{
    /// <summary>
    /// An organisation a selection list applies to.
    /// </summary>
    public sealed class SelectionListActor
    {
        public string ActorId { get; set; }

        public string Name { get; set; }
    }
}
