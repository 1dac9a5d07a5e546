using System;

namespace VeltaRio.Settings
{
    /// <summary>
    /// Matches the value of the import field of this name against the match object.
    /// </summary>
    [Serializable]
    public class PatternTypeImportField : PatternTypeSimple
    {
        public string FieldName { get; set; }
    }
}
