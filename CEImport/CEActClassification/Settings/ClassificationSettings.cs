using CECommon.Settings;
using CECommon.Structures;

namespace CEActClassification.Settings
{
    /// <summary>
    /// A classification profile: the document types (a tree, each with its fields) and the
    /// patterns that give documents their types.
    /// </summary>
    [Serializable]
    public class ClassificationSettings : SettingsProfile
    {
        public List<DocumentType> DocumentTypes { get; set; } = new List<DocumentType>();

        public List<ClassificationPattern> Patterns { get; set; } = new List<ClassificationPattern>();

        /// <summary>
        /// Every document type of the tree.
        /// </summary>
        public List<DocumentType> DocumentTypesAll => All(DocumentTypes).ToList();

        private static IEnumerable<DocumentType> All(IEnumerable<DocumentType> types) => types.SelectMany(p => new[] { p }.Concat(All(p.DocumentTypes)));

        public override bool HasLocatorId(Guid id)
        {
            return Patterns.Any(p => p.HasLocatorId(id));
        }

        public override void ReplaceLocatorId(Guid oldId, Guid newId)
        {
            Patterns.ForEach(p => p.ReplaceLocatorId(oldId, newId));
        }

        /// <summary>
        /// Gives the document (at index among count documents) the types of the patterns it meets:
        /// the patterns are tried in order, the children of a condition it meets in turn; a result
        /// gives its type (or the type named by the value its condition found) and, unless
        /// optional, ends the classification. Returns the types given.
        /// </summary>
        public List<DocumentType> Classify(WorkflowDocument doc, int index, int count, IProgress<ProgressMessage> progress, CancellationToken ct)
        {
            List<DocumentType> types = new List<DocumentType>();
            Classify(Patterns, doc, index, count, null, types, progress, ct);
            doc.DocumentTypes = types;
            return types;
        }

        private bool Classify(List<ClassificationPattern> patterns, WorkflowDocument doc, int index, int count, string found, List<DocumentType> types, IProgress<ProgressMessage> progress, CancellationToken ct)
        {
            foreach (ClassificationPattern pattern in patterns)
            {
                ct.ThrowIfCancellationRequested();
                if (pattern.MatchLogic == MatchLogic.Result && pattern.ClassificationTypeObject is ClassificationTypeResult result)
                {
                    DocumentType type = DocumentTypesAll.FirstOrDefault(p => result.DocumentTypeId != Guid.Empty ? p.Id == result.DocumentTypeId : string.Equals(p.Name, found, StringComparison.OrdinalIgnoreCase));
                    if (type != null)
                        types.Add(type);
                    if (type != null && !result.IsOptionalResult)
                        return true;
                }
                else if (pattern.IsMatch(doc, index, count, progress, ct, out string value) && Classify(pattern.Patterns, doc, index, count, value ?? found, types, progress, ct))
                    return true;
            }
            return false;
        }
    }
}
