/*
 * Plain data holders: a document value with its OCR page and labelled entities, each with text,
 * start and end positions and a label; SmallEntity carries the same positions and label without
 * the text.
 */
using CECommon.Structures;
using System.Collections.Generic;

namespace VeltaRio.Settings.ExtractionTypes
{
    public class SpacyDoc
    {
        public List<Entity> Entities { get; set; }
        public string Value { get; set; }
        public OcrPage Page { get; set; }
    }

    public class Entity
    {
        public string Text { get; set; }
        public int Start { get; set; }
        public int End { get; set; }
        public string Label { get; set; }

    }

    public class SmallEntity
    {
        public int Start { get; set; }
        public int End { get; set; }
        public string Label { get; set; }

    }
}
