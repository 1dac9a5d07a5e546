/*
 * Declares enums whose members name the placeholder fields available in each context: message
 * archive import, global message properties, capture batches, separation, reporting and
 * annotation. Several groups are declared with no members.
 */
namespace CECommonUI
{
	#region enums

	/// <summary>
	/// Has five members that the global enum lacks: the To name and To address, the two Init
	/// original-file-name fields, and CEWorkflowName.
	/// </summary>
	public enum CEFieldsImportMessageArchive
	{
		CEAccountUserDescription,
		CEAccountUserName,
		CEAccountMailbox,
		CEMessageID,
		CEMessageDateTimeReceived,
		CEMessageSubject,
		CEMessageBody,
		CEMessageFrom,
		CEMessageFromName,
		CEMessageFromAddress,
		CEMessageReplyName,
		CEMessageReplyAddress,
		CEMessageTo,
		CEMessageToName,
		CEMessageToAddress,
		CEOriginalFileName,
		CEOriginalFileNameNoExtension,
		CEOriginalFileNameInit,
		CEOriginalFileNameInitNoExtension,
		CEMessageSrcMailFolder,
		CEMessageDestMailFolder,
		CEMessageFileName,
		CEMessageFileNameNoExtension,
		CEMessageFileNameFull,
		CEMessagePriority,
		CEMessageCategories,
		CEFolderName,
		CEImportObjectName,
		CEParentFolderLvl1,
		CEParentFolderLvl2,
		CEParentFolderLvl3,
		CEProcessResultPath,
		CEProcessResultPathFull,
		CEDocumentTagConfirmed,
		CEWorkflowName
	}

	/// <summary>
	/// Members with the same name do not share numbers with the archive enum after CEMessageTo. For
	/// example, CEOriginalFileName is 13 here but 15 there, so casting a value from one enum to the
	/// other yields a different field.
	/// </summary>
	public enum CEFieldsImportMessagePropertyGlobal
	{
		CEAccountUserDescription,
		CEAccountUserName,
		CEAccountMailbox,
		CEMessageID,
		CEMessageDateTimeReceived,
		CEMessageSubject,
		CEMessageBody,
		CEMessageFrom,
		CEMessageFromName,
		CEMessageFromAddress,
		CEMessageReplyName,
		CEMessageReplyAddress,
		CEMessageTo,
		CEOriginalFileName,
		CEOriginalFileNameNoExtension,
		CEMessageSrcMailFolder,
		CEMessageDestMailFolder,
		CEMessageFileName,
		CEMessageFileNameNoExtension,
		CEMessageFileNameFull,
		CEMessagePriority,
		CEMessageCategories,
		CEFolderName,
		CEImportObjectName,
		CEParentFolderLvl1,
		CEParentFolderLvl2,
		CEParentFolderLvl3,
		CEProcessResultPath,
		CEProcessResultPathFull,
		CEDocumentTagConfirmed
	}

	public enum CEFieldsKofaxCapture
	{
		CEKCBatchID,
		CEKCBatchName,
		CEKCBatchClass,
		CEKCDocumentID
	}

	public enum CEFieldsSeparation
	{
		CESepValue,
		CESepIndex
	}

	public enum CEFieldsReporting
	{
		CEReportObjectId,
		CEReportProcessId
	}

	/// <summary>
	/// Placeholder field groups of the context menu whose fields the code names nowhere: each
	/// group lists its enum's members.
	/// </summary>
	public enum CEFieldsImportFileArchive
	{
	}

	/// <summary>
	/// An empty enum still has 0 as its default value, and that value matches no named member.
	/// </summary>
	public enum CEFieldsError
	{
	}

	public enum CEFieldsGeneral
	{
	}

	public enum CEFieldsFunction
	{
	}

	public enum CEFieldsArchivingValues
	{
	}

	public enum CEFieldsAnnotationOutput
	{
	}

	/// <summary>
	/// Placeholders an annotation printer fills in: its counter, the page and the page count, and
	/// the date.
	/// </summary>
	public enum CEFieldsAnnotation
	{
		CEAnnotationCounter,
		CEAnnotationPageNumber,
		CEAnnotationPageCount,
		CEAnnotationDate
	}

	public enum CEFieldsClassification
	{
	}

	public enum CEFieldsAlfresco
	{
	}

	#endregion

}
