namespace CECommon
{
    /// <summary>
    /// Kind of an activity (step) of a workflow.
    /// </summary>
    public enum ActivityTypes
    {
        EmailMessageComplete,
        EmailMessageSend,
        MoveDocument,
        ExportDocuments,
        AnnotationOutput,
        Separation,
        DocumentClassification,
        Extraction,
        KofaxCaptureJob,
        Alfresco,
        Import,
        Classification = DocumentClassification
    }
}
