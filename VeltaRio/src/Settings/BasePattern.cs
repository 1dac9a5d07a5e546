using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using CEActRouting.Settings;
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using VeltaRio.Settings.Patterns.PatternTypes;

namespace VeltaRio.Settings
{
    /// <summary>
    /// A condition on an imported object: a match of its type and object, or AND, OR, NOT of the
    /// child patterns. Subclasses name the types (PatternTypeString), give each its settings
    /// object and say whether a match pattern matches.
    /// </summary>
    [Serializable]
    public abstract class BasePattern
    {
        private string patternTypeString = "All";

        public List<BasePattern> Patterns { get; set; } = new List<BasePattern>();

        public MatchLogic MatchLogic { get; set; }

        public MatchObjectTypes MatchObjectType { get; set; }

        public MatchComparators MatchComparator { get; set; }

        public string MatchObject { get; set; } = "";

        public Dictionary Dictionary { get; set; }

        /// <summary>
        /// The type's name; setting it gives the pattern a new settings object of that type.
        /// "All" matches everything.
        /// </summary>
        public string PatternTypeString
        {
            get { return patternTypeString; }
            set
            {
                patternTypeString = value;
                PatternTypeObject = CreatePatternTypeObject(value);
            }
        }

        public PatternTypeSimple PatternTypeObject { get; set; }

        /// <summary>
        /// The settings object of a type; the plain types have a PatternTypeSimple.
        /// </summary>
        protected virtual PatternTypeSimple CreatePatternTypeObject(string patternType)
        {
            return new PatternTypeSimple();
        }

        /// <summary>
        /// Whether a match pattern of a type other than All matches the object.
        /// </summary>
        protected abstract bool IsMatchPattern(ImportInfo info, bool ignorePageRestrictions, IProgress<ProgressMessage> progress, CancellationToken ct, Guid configId, IDocumentProcess docProcess, bool stopOnFirst);

        /// <summary>
        /// A match pattern starts as type All; a pattern that combines others keeps its children.
        /// </summary>
        public void SetMatchLogic(MatchLogic matchLogic)
        {
            MatchLogic = matchLogic;
            if (matchLogic == MatchLogic.Match)
            {
                Patterns.Clear();
                PatternTypeString = "All";
            }
        }

        /// <summary>
        /// AND: every child matches (so none is a match); OR: one child matches; NOT: its child does
        /// not match; a match pattern of type All always matches.
        /// </summary>
        public bool IsMatch(ImportInfo info, bool ignorePageRestrictions, IProgress<ProgressMessage> progress, CancellationToken ct, Guid configId, IDocumentProcess docProcess, bool stopOnFirst)
        {
            ct.ThrowIfCancellationRequested();
            switch (MatchLogic)
            {
                case MatchLogic.AND:
                    return Patterns.All(p => p.IsMatch(info, ignorePageRestrictions, progress, ct, configId, docProcess, stopOnFirst));
                case MatchLogic.OR:
                    return Patterns.Any(p => p.IsMatch(info, ignorePageRestrictions, progress, ct, configId, docProcess, stopOnFirst));
                case MatchLogic.NOT:
                    return !Patterns.Any(p => p.IsMatch(info, ignorePageRestrictions, progress, ct, configId, docProcess, stopOnFirst));
                default:
                    return PatternTypeString.Equals("All") || IsMatchPattern(info, ignorePageRestrictions, progress, ct, configId, docProcess, stopOnFirst);
            }
        }

        /// <summary>
        /// Whether a text matches the match object, read as MatchObjectType and placed as
        /// MatchComparator says, ignoring case; a dictionary pattern matches when one of the
        /// dictionary's values (regular expressions or fixed text, as its type says) does. A null
        /// text is empty.
        /// </summary>
        public bool IsMatchText(string text)
        {
            if (MatchObjectType == MatchObjectTypes.Dictionary)
                return DictionaryValues().Any(p => IsMatchText(text, Dictionary.DictionaryType == Dictionary.DictionaryTypes.RegularExpressions ? p : Regex.Escape(p)));
            return IsMatchText(text, MatchObjectType == MatchObjectTypes.Fixed ? Regex.Escape(MatchObject ?? "") : MatchObject ?? "");
        }

        /// <summary>
        /// The values of the dictionary: the lines of its file (ConnectionString, relative to the
        /// loaded configuration's project), read once while it is in use.
        /// </summary>
        private List<string> DictionaryValues()
        {
            Dictionary.DictionaryDataList ??= File.ReadAllLines(ProjectsCollection.ParseRelativePath(Dictionary.ConnectionString, Global.LoadedConfigId)).Where(p => p.Trim() != "").ToList();
            return Dictionary.DictionaryDataList;
        }

        private bool IsMatchText(string text, string pattern)
        {
            switch (MatchComparator)
            {
                case MatchComparators.Equals:
                    pattern = "^(?:" + pattern + ")$";
                    break;
                case MatchComparators.StartsWith:
                    pattern = "^(?:" + pattern + ")";
                    break;
                case MatchComparators.EndsWith:
                    pattern = "(?:" + pattern + ")$";
                    break;
            }
            return Regex.IsMatch(text ?? "", pattern, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Whether a count compares with a pattern's count as the logic says.
        /// </summary>
        public static bool Compare(int value, CompareLogic logic, int count)
        {
            switch (logic)
            {
                case CompareLogic.NotEqual: return value != count;
                case CompareLogic.GreaterThan: return value > count;
                case CompareLogic.GreaterOrEqual: return value >= count;
                case CompareLogic.LessThan: return value < count;
                case CompareLogic.LessOrEqual: return value <= count;
                default: return value == count;
            }
        }

        /// <summary>
        /// Keeps the items the patterns refer to as their ids (before a copy).
        /// </summary>
        public void StoreItems()
        {
            PatternTypeObject?.StoreItems();
            Patterns.ForEach(p => p.StoreItems());
        }

        /// <summary>
        /// Finds the items the patterns refer to by their ids again.
        /// </summary>
        public void UnStoreItems()
        {
            PatternTypeObject?.UnStoreItems();
            Dictionary = DatabasesCollection.Dictionaries.FirstOrDefault(p => p.Id.Equals(Dictionary?.Id)) as Dictionary ?? Dictionary;
            Patterns.ForEach(p => p.UnStoreItems());
        }

        /// <summary>
        /// How many patterns of the tree run the script class.
        /// </summary>
        public int HasScriptCnt(string scriptClass)
        {
            return ((PatternTypeObject as PatternTypeScript)?.ScriptClass == scriptClass && scriptClass != null ? 1 : 0)
                + Patterns.Sum(p => p.HasScriptCnt(scriptClass));
        }

        /// <summary>
        /// Makes the patterns of the tree that run one script class run another.
        /// </summary>
        public void ReplaceScript(string oldName, string newName)
        {
            if (PatternTypeObject is PatternTypeScript script && script.ScriptClass == oldName)
                script.ScriptClass = newName;
            Patterns.ForEach(p => p.ReplaceScript(oldName, newName));
        }

        /// <summary>
        /// True when the pattern, or a pattern it holds, looks values up in the dataset with this
        /// id.
        /// </summary>
        public bool HasDatabaseId(Guid id)
        {
            return (Dictionary != null && Dictionary.Id.Equals(id)) || Patterns.Any(p => p.HasDatabaseId(id));
        }

        /// <summary>
        /// Uses the dictionary with the new id wherever the one with the old id was used.
        /// </summary>
        public void ReplaceDatabaseId(Guid oldId, Guid newId)
        {
            if (Dictionary != null && Dictionary.Id.Equals(oldId))
                Dictionary = DatabasesCollection.Dictionaries.FirstOrDefault(p => p.Id.Equals(newId)) as Dictionary ?? Dictionary;
            Patterns.ForEach(p => p.ReplaceDatabaseId(oldId, newId));
        }

        /// <summary>
        /// True when the pattern, or a pattern it holds, runs the locator with this id.
        /// </summary>
        public bool HasLocatorId(Guid id)
        {
            return (PatternTypeObject as PatternTypeLocator)?.Locator?.Id == id || Patterns.Any(p => p.HasLocatorId(id));
        }

        /// <summary>
        /// Runs the locator with the new id wherever the one with the old id was run.
        /// </summary>
        public void ReplaceLocatorId(Guid oldId, Guid newId)
        {
            if (PatternTypeObject is PatternTypeLocator locator && locator.Locator?.Id == oldId)
            {
                locator.LocatorId = newId;
                locator.UnStoreItems();
            }
            Patterns.ForEach(p => p.ReplaceLocatorId(oldId, newId));
        }
    }
}
