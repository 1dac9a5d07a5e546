namespace CECommon.Interfaces
{
    /// <summary>
    /// Where a locator takes a document's text from.
    /// </summary>
    public enum LocatorOcrTypes
    {
        /// <summary>Text already in the file if there is any, else OCR.</summary>
        ExistingIfPossibleOrOcr,
        /// <summary>Text already in the file only; never OCR.</summary>
        ExistingIfPossible,
        /// <summary>OCR without looking for text already in the file.</summary>
        NoOcrOrExisting,
        /// <summary>The editors' names for the mode without OCR.</summary>
        Xpdf = ExistingIfPossible,
        OnProvidedText = ExistingIfPossible,
        AlreadyRecognized = ExistingIfPossible,
        DoNotPerform = ExistingIfPossible,
        Zone = ExistingIfPossible,
        ExistingDocument = ExistingIfPossible,
        NoOcr = ExistingIfPossible,
        ReadCharactersUngroupedFromKnownRegion = ExistingIfPossible
    }
}
