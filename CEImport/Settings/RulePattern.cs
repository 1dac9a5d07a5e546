/*
 * Decides whether one imported file or mail (ImportInfo) meets a single rule pattern. The
 * pattern's type is kept as a name and parsed into RulePatternTypes. CreatePatternTypeObject
 * builds the settings object for types that need one, and IsMatchPattern casts PatternTypeObject
 * back to that class for the same type, so the two switches must stay paired. Text types pick one
 * string from the object and pass it to IsMatchText. Count types count child documents and hand
 * the count to Compare. Locator types run a locator over the documents they choose and match each
 * value it finds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using CEScripting;
using UglyToad.PdfPig;
using UglyToad.PdfPig.AcroForms.Fields;
using UglyToad.PdfPig.Exceptions;
using VeltaRio.Settings;
using VeltaRio.Settings.Patterns.PatternTypes;

namespace CEImport.Settings
{
    /// <summary>
    /// A pattern of a rule (RulePatternTypes): on a file, its name, extension and folders; on a
    /// mail, its header fields, body, folder and attachments; on both, import fields, dates, the
    /// PDFs among the documents and locator results.
    /// </summary>
    [Serializable]
    public class RulePattern : BasePattern
    {
        public RulePattern()
        {
        }

        /// <summary>
        /// Only stores the application; PatternApplication stays at the enum's default value when
        /// the parameterless constructor is used.
        /// </summary>
        public RulePattern(Applications patternApplication)
        {
            PatternApplication = patternApplication;
        }

        public Applications PatternApplication { get; set; }

        /// <summary>
        /// The class returned for a type must be the one IsMatchPattern casts to for that type; for
        /// example, PdfSigned gets a PatternTypePdfType with Signed, which the cast for PdfSigned
        /// in IsMatchPattern expects. Types without extra settings get a PatternTypeSimple.
        /// Enum.Parse throws ArgumentException for a name that is not in RulePatternTypes.
        /// </summary>
        protected override PatternTypeSimple CreatePatternTypeObject(string patternType)
        {
            switch (Enum.Parse<RulePatternTypes>(patternType))
            {
                case RulePatternTypes.BatchImportField:
                    return new PatternTypeImportField();
                case RulePatternTypes.Locator:
                    return new PatternTypeLocator();
                case RulePatternTypes.Script:
                    return new PatternTypeScript();
                case RulePatternTypes.DatePeriod:
                    return new PatternTypePeriod();
                case RulePatternTypes.AttCountInclude:
                    // Include and Exclude share one class; the AttCountType set here later decides
                    // whether the name test counts matching or non-matching attachments.
                    return new PatternTypeAttCount { AttCountType = PatternTypeAttCount.AttCountTypes.Include };
                case RulePatternTypes.AttCountExclude:
                    return new PatternTypeAttCount { AttCountType = PatternTypeAttCount.AttCountTypes.Exclude };
                case RulePatternTypes.PdfProtected:
                    return new PatternTypePdfType { PdfType = PatternTypePdfTypes.Protected };
                case RulePatternTypes.PdfSigned:
                    return new PatternTypePdfType { PdfType = PatternTypePdfTypes.Signed };
                case RulePatternTypes.PdfText:
                    return new PatternTypePdfType { PdfType = PatternTypePdfTypes.Text };
                default:
                    return new PatternTypeSimple();
            }
        }

        /// <summary>
        /// Only the Locator type reads ignorePageRestrictions, progress, ct, docProcess and
        /// stopOnFirst; configId is not used by any branch.
        /// </summary>
        protected override bool IsMatchPattern(ImportInfo info, bool ignorePageRestrictions, IProgress<ProgressMessage> progress, CancellationToken ct, Guid configId, IDocumentProcess docProcess, bool stopOnFirst)
        {
            switch (Enum.Parse<RulePatternTypes>(PatternTypeString))
            {
                case RulePatternTypes.FileExtension:
                    // The null guard and TrimStart give the bare extension: "report.PDF" gives
                    // "PDF", "a.tar.gz" gives "gz", and a name without an extension gives "".
                    return IsMatchText(Path.GetExtension(info.FileNameFull ?? "").TrimStart('.'));
                case RulePatternTypes.FileName:
                    return IsMatchText(Path.GetFileName(info.FileNameFull));
                case RulePatternTypes.FolderName:
                    return IsMatchText(info.FolderNameFull);
                case RulePatternTypes.ParentFolderLvl1:
                    // Level 1 is the folder's own name: for "C:\In\Mail\Batch", Lvl1 is "Batch",
                    // Lvl2 is "Mail" and Lvl3 is "In".
                    return IsMatchText(ParentFolderName(info.FolderNameFull, 0));
                case RulePatternTypes.ParentFolderLvl2:
                    return IsMatchText(ParentFolderName(info.FolderNameFull, 1));
                case RulePatternTypes.ParentFolderLvl3:
                    return IsMatchText(ParentFolderName(info.FolderNameFull, 2));
                case RulePatternTypes.From:
                    return IsMatchText(info.From);
                case RulePatternTypes.To:
                    return IsMatchText(info.To);
                case RulePatternTypes.Subject:
                    return IsMatchText(info.Subject);
                case RulePatternTypes.Body:
                    return IsMatchText(info.Body);
                case RulePatternTypes.BodyHtml:
                    return IsMatchText(info.BodyHtml);
                case RulePatternTypes.MailFolder:
                    return IsMatchText(info.ParentMailFolder);
                case RulePatternTypes.BatchImportField:
                    // Field names compare case-insensitively and the first field with the name
                    // wins. When no field has the name, the result is false and the text is not
                    // tested.
                    ImportField field = info.ImportFields.FirstOrDefault(p => string.Equals(p.Name, ((PatternTypeImportField)PatternTypeObject).FieldName, StringComparison.OrdinalIgnoreCase));
                    return field != null && IsMatchText(field.Value);
                case RulePatternTypes.DatePeriod:
                    var period = (PatternTypePeriod)PatternTypeObject;
                    // Both bounds are inclusive, so a date exactly equal to DateAfter or
                    // DateBefore matches.
                    return info.DateReceived >= period.DateAfter && info.DateReceived <= period.DateBefore;
                case RulePatternTypes.AttCountInclude:
                case RulePatternTypes.AttCountExclude:
                    var attCount = (PatternTypeAttCount)PatternTypeObject;
                    // Counts children of the chosen attachment type, or of any type for All, whose
                    // original name matches the text for Include or fails it for Exclude. With
                    // three such children, two of them matching, Include counts 2 and Exclude
                    // counts 1.
                    int attachments = info.Children.Count(p => (attCount.AttachmentType == MailAttachmentTypes.All || p.AttachmentType == attCount.AttachmentType)
                        && IsMatchText(p.OriginalFileName) == (attCount.AttCountType == PatternTypeAttCount.AttCountTypes.Include));
                    // The count is then tested against Count with the pattern's CompareLogic.
                    return Compare(attachments, attCount.CompareLogic, attCount.Count);
                case RulePatternTypes.PdfProtected:
                case RulePatternTypes.PdfSigned:
                case RulePatternTypes.PdfText:
                    var pdfType = (PatternTypePdfType)PatternTypeObject;
                    // Only children whose stored name ends in ".pdf", in any case, are opened and
                    // checked, one by one.
                    int pdfs = info.Children.Count(p => string.Equals(Path.GetExtension(p.StoredFullName), ".pdf", StringComparison.OrdinalIgnoreCase) && IsPdfOfType(p.StoredFullName, pdfType.PdfType));
                    return Compare(pdfs, pdfType.CompareLogic, pdfType.Count);
                case RulePatternTypes.Locator:
                    return IsMatchLocator(info, ignorePageRestrictions, progress, ct, docProcess, stopOnFirst);
                case RulePatternTypes.Script:
                    // The script class (script type folder "RulePatterns") decides with its method bool IsMatch(ImportInfo info).
                    object script = Scripting.CreateInstance(((PatternTypeScript)PatternTypeObject).ScriptClass, "RulePatterns");
                    // The IsMatch(ImportInfo) method is found and called by reflection, and its
                    // result is unboxed to bool.
                    return (bool)script.GetType().GetMethod("IsMatch", new[] { typeof(ImportInfo) }).Invoke(script, new object[] { info });
                default:
                    // Any type not listed above, All among them, ends here.
                    throw new NotSupportedException("Pattern type '" + PatternTypeString + "' cannot be matched");
            }
        }

        /// <summary>
        /// The name of the folder levels up from a folder path: 0 its own name, 1 its parent's.
        /// </summary>
        private static string ParentFolderName(string folder, int levels)
        {
            // Both separators are accepted, and empty entries are dropped, so a trailing slash or
            // a leading "\\" adds no empty name. A null folder gives no names.
            string[] names = (folder ?? "").Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            // Levels count back from the last name. When there are fewer than levels + 1 names,
            // the result is "".
            return names.Length > levels ? names[names.Length - 1 - levels] : "";
        }

        private static bool IsPdfOfType(string fileName, PatternTypePdfTypes pdfType)
        {
            try
            {
                // The document is opened from the stored file path and disposed when the using
                // block ends.
                using (PdfDocument document = PdfDocument.Open(fileName))
                {
                    switch (pdfType)
                    {
                        case PatternTypePdfTypes.Protected:
                            return document.IsEncrypted;
                        case PatternTypePdfTypes.Signed:
                            // Signed means the document has an AcroForm with at least one
                            // signature field. A document without a form is not signed.
                            return document.TryGetForm(out var form) && form.Fields.Any(p => p.FieldType == AcroFieldType.Signature);
                        default:
                            // Text, the only other value, means at least one page has a letter;
                            // pages that carry only images have none.
                            return document.GetPages().Any(p => p.Letters.Count > 0);
                    }
                }
            }
            catch (PdfDocumentEncryptedException)
            {
                // PdfPig throws this exception when it cannot open an encrypted file. That file
                // counts as protected for the Protected type and as a non-match for the other
                // types. Other exceptions are not caught.
                return pdfType == PatternTypePdfTypes.Protected;
            }
        }

        /// <summary>
        /// Runs the locator on the documents of its target and matches each value it finds.
        /// </summary>
        private bool IsMatchLocator(ImportInfo info, bool ignorePageRestrictions, IProgress<ProgressMessage> progress, CancellationToken ct, IDocumentProcess docProcess, bool stopOnFirst)
        {
            var patternType = (PatternTypeLocator)PatternTypeObject;
            // A locator pattern with no locator set never matches.
            if (patternType.Locator == null)
                return false;
            List<WorkflowDocument> docs;
            // Only the Folders target fills targetText; every other target leaves it null and
            // gives the locator documents.
            List<string> targetText = null;
            switch (patternType.TargetType)
            {
                case PatternTypeLocator.TargetTypes.All:
                    docs = info.Children;
                    break;
                case PatternTypeLocator.TargetTypes.Attachments:
                    // Keeps only children whose attachment type is Document.
                    docs = info.Children.Where(p => p.AttachmentType == MailAttachmentTypes.Document).ToList();
                    break;
                case PatternTypeLocator.TargetTypes.Mails:
                    // The mail file itself becomes the only document, named by its file name.
                    docs = new List<WorkflowDocument> { new WorkflowDocument(Path.GetFileName(info.FileNameFull), info.FileNameFull) };
                    break;
                case PatternTypeLocator.TargetTypes.Folders:
                    // The text of the mail's folder path, a folder a line.
                    docs = new List<WorkflowDocument>();
                    // Splits on '/' only; a null folder gives one empty line.
                    targetText = (info.ParentMailFolder ?? "").Split('/').ToList();
                    break;
                default:
                    // BrateriaArchive, RelatedArchive: the documents the import took out of the
                    // archives among the object's documents.
                    docs = info.Children.SelectMany(p => p.Children).ToList();
                    break;
            }
            // Only the All target applies the pattern's FileCriteria. The other targets have
            // already chosen their documents and pass ".*" in its place.
            string fileCriteria = patternType.TargetType == PatternTypeLocator.TargetTypes.All ? patternType.FileCriteria : ".*";
            return patternType.Locator.Execute(targetText, docs, 0, progress, ct, ignorePageRestrictions, fileCriteria, docProcess, stopOnFirst)
                .Any(p => IsMatchText(p.Value));
        }
    }
}
