using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CECommon.Interfaces;
using CECommon.Structures;
using VeltaRio.Settings.Patterns.PatternTypes;

namespace VeltaRio.Settings
{
    /// <summary>
    /// A pattern of extraction: its match patterns are locators, run on all documents of the
    /// object; a value the locator finds is matched against the match object.
    /// </summary>
    [Serializable]
    public class ExtractionPattern : BasePattern
    {
        protected override PatternTypeSimple CreatePatternTypeObject(string patternType)
        {
            return patternType == "All" ? new PatternTypeSimple() : new PatternTypeLocator();
        }

        protected override bool IsMatchPattern(ImportInfo info, bool ignorePageRestrictions, IProgress<ProgressMessage> progress, CancellationToken ct, Guid configId, IDocumentProcess docProcess, bool stopOnFirst)
        {
            var patternType = (PatternTypeLocator)PatternTypeObject;
            return patternType.Locator != null && patternType.Locator.Execute(null, info.Children, 0, progress, ct, ignorePageRestrictions, patternType.FileCriteria, docProcess, stopOnFirst)
                .Any(p => IsMatchText(p.Value));
        }
    }
}
