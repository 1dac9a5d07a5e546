using System.Text.RegularExpressions;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using VeltaRio;
using VeltaRio.Settings.ExtractionTypes;

namespace CEActClassification.Settings
{
    /// <summary>
    /// A pattern of a classification profile: a condition (MatchLogic Match) of the kind its
    /// type names, whose child patterns apply to the documents that meet it, or a result (MatchLogic
    /// Result) that gives the document type.
    /// </summary>
    [Serializable]
    public class ClassificationPattern
    {
        private string patternTypeString = ClassificationTypes.All.ToString();

        public MatchLogic MatchLogic { get; set; }

        /// <summary>
        /// The kind of the condition by name; setting another kind gives the pattern a new
        /// condition of that kind.
        /// </summary>
        public string PatternTypeString
        {
            get => patternTypeString;
            set
            {
                patternTypeString = value;
                ClassificationTypes type = Enum.Parse<ClassificationTypes>(value);
                if (MatchLogic == MatchLogic.Match && ClassificationTypeObject?.GetType() != TypeClass(type))
                    ClassificationTypeObject = (ActivityProcessType)Activator.CreateInstance(TypeClass(type));
            }
        }

        public ClassificationTypes ClassificationType
        {
            get => Enum.Parse<ClassificationTypes>(PatternTypeString);
            set => PatternTypeString = value.ToString();
        }

        /// <summary>
        /// The condition, or for a result pattern its ClassificationTypeResult.
        /// </summary>
        public ActivityProcessType ClassificationTypeObject { get; set; }

        public List<ClassificationPattern> Patterns { get; set; } = new List<ClassificationPattern>();

        /// <summary>
        /// The locator of a locator or classifier condition, kept with the pattern while it is
        /// copied.
        /// </summary>
        public BaseLocator StoredLocator { get; set; }

        private static Type TypeClass(ClassificationTypes type) => type switch
        {
            ClassificationTypes.Classifier => typeof(ClassificationTypeClassifier),
            ClassificationTypes.Field => typeof(ClassificationTypeField),
            ClassificationTypes.Locator => typeof(ClassificationTypeLocator),
            ClassificationTypes.FileName => typeof(ClassificationTypeFileName),
            ClassificationTypes.Index => typeof(ClassificationTypeIndex),
            ClassificationTypes.Origin => typeof(ClassificationTypeOrigin),
            ClassificationTypes.Script => typeof(ClassificationTypeScript),
            _ => typeof(ClassificationTypeAll)
        };

        /// <summary>
        /// What is missing for the pattern (and its children) to work.
        /// </summary>
        public List<ValidateResult> Validate()
        {
            List<ValidateResult> results = new List<ValidateResult>();
            switch (ClassificationTypeObject)
            {
                case ActivityProcessTypeLocator locator when locator.Locator == null:
                    results.Add(new ValidateResult("Classification pattern has no locator"));
                    break;
                case ClassificationTypeField field when string.IsNullOrWhiteSpace(field.ExtractionFieldName):
                    results.Add(new ValidateResult("Classification pattern has no field"));
                    break;
                case ClassificationTypeFileName fileName when string.IsNullOrWhiteSpace(fileName.Pattern):
                    results.Add(new ValidateResult("Classification pattern has no file name pattern"));
                    break;
                case ClassificationTypeScript script when string.IsNullOrWhiteSpace(script.ScriptClass):
                    results.Add(new ValidateResult("Classification pattern has no script"));
                    break;
            }
            Patterns.ForEach(p => results.AddRange(p.Validate()));
            return results;
        }

        public void StoreItems()
        {
            StoredLocator = (ClassificationTypeObject as ActivityProcessTypeLocator)?.Locator as BaseLocator;
            Patterns.ForEach(p => p.StoreItems());
        }

        public void UnStoreItems()
        {
            StoredLocator = null;
            Patterns.ForEach(p => p.UnStoreItems());
        }

        /// <summary>
        /// How many patterns of this tree use the script class.
        /// </summary>
        public int HasScript(string scriptClass)
        {
            return ((ClassificationTypeObject as ActivityProcessTypeScript)?.ScriptClass == scriptClass ? 1 : 0) + Patterns.Sum(p => p.HasScript(scriptClass));
        }

        /// <summary>
        /// Makes the patterns of this tree that use one script class use another.
        /// </summary>
        public void ReplaceScript(string oldName, string newName)
        {
            if (ClassificationTypeObject is ActivityProcessTypeScript script && script.ScriptClass == oldName)
                script.ScriptClass = newName;
            Patterns.ForEach(p => p.ReplaceScript(oldName, newName));
        }

        public bool HasLocatorId(Guid id)
        {
            return (ClassificationTypeObject as ActivityProcessTypeLocator)?.LocatorId == id || Patterns.Any(p => p.HasLocatorId(id));
        }

        public void ReplaceLocatorId(Guid oldId, Guid newId)
        {
            if (ClassificationTypeObject is ActivityProcessTypeLocator locator && locator.LocatorId == oldId)
                locator.LocatorId = newId;
            Patterns.ForEach(p => p.ReplaceLocatorId(oldId, newId));
        }

        /// <summary>
        /// Whether the document (at index among count documents) meets the condition; found is the
        /// value the condition read, if any.
        /// </summary>
        public bool IsMatch(WorkflowDocument doc, int index, int count, IProgress<ProgressMessage> progress, CancellationToken ct, out string found)
        {
            found = null;
            switch (ClassificationTypeObject)
            {
                case ClassificationTypeFileName fileName:
                    return Regex.IsMatch(Path.GetFileName(doc.OriginalFileName ?? doc.StoredFullName ?? ""), fileName.Pattern ?? "", RegexOptions.IgnoreCase);
                case ClassificationTypeClassifier classifier:
                    classifier.Locator?.Execute(null, new List<WorkflowDocument> { doc }, 0, progress, ct);
                    IClassLocatorResult result = (classifier.Locator?.GetType().GetProperty("Results")?.GetValue(classifier.Locator) as System.Collections.IEnumerable)?.OfType<IClassLocatorResult>()
                        .Where(p => p.Confidence >= classifier.MinConfidence).OrderByDescending(p => p.Confidence).FirstOrDefault();
                    found = result?.Type;
                    return result != null;
                case ActivityProcessTypeLocator locator:
                    found = locator.Locator?.Execute(null, new List<WorkflowDocument> { doc }, 0, progress, ct)?.FirstOrDefault()?.Value;
                    return found != null;
                case ActivityProcessTypeField field:
                    found = doc.ExtractionResults.Results.FirstOrDefault(p => p.ExtractionField.Name.Equals(field.ExtractionFieldName, StringComparison.OrdinalIgnoreCase))?.Value;
                    return !string.IsNullOrEmpty(found);
                case ClassificationTypeIndex place:
                    return ProcessPagesGenerator.GenerateProcessPages(place.IndexInParent, count, Math.Max(place.Step, 1)).Contains(index + 1);
                case ClassificationTypeOrigin origin:
                    return doc.Media.FirstOrDefault()?.IsGenerated == (origin.OriginType == OriginTypes.Generated);
                case ActivityProcessTypeScript:
                    progress?.Report(new ProgressMessage("Classification scripts run in the scripting host only", 0, ProgressTypes.Warning));
                    return false;
                default:
                    return true;
            }
        }
    }
}
