/*
 * Finds candidate values in OCR recognition results by running regex patterns over text lines,
 * optionally limited to selected pages and a rectangular region. Each candidate is then scored by
 * where it sits relative to anchor text found on the same page. The main SearchRegex works in
 * three passes: it collects anchor hits, then pattern hits, then adds anchor weights under
 * per-position rules, records which anchors matched, and drops candidates that match exclude
 * patterns. The other methods join selected lines, or plain strings, into one space-separated text
 * and pass it to record or function-file processing. All pattern matching goes through
 * ProcessRegex, which this class calls but does not define.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OleDb;
using System.Linq;
using System.Text;
using Microsoft.Data.SqlClient;
using Oracle.ManagedDataAccess.Client;
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using VeltaRio.Settings.ExtractionTypes;

namespace VeltaRio
{
    public class OcrReader : BaseTextReader
    {
        public OcrReader() : base()
        {
        }

        /// <summary>
        /// Always throws. This reader does not search by file name, so callers must use the
        /// overload that takes an OcrResult.
        /// </summary>
        public override (List<IAlternative> Alternatives, OcrResult OcrResult) SearchRegex(string fileName, List<IExtractionPattern> patterns, Region region, bool ignoreEmptyAlternatives, bool stopOnFirst)
        {
            throw new NotImplementedException("Should not be used");
        }

        /// <summary>
        /// Searches a set regex patterns in a list of lines and returns the result
        /// </summary>
        /// <param name="ocrResult">The recognition result to search in</param>
        /// <param name="patterns">The regex patterns</param>
        /// <param name="region">The region filter</param>
        /// <returns>List of alternatives, null when no matches are found</returns>
        public List<IAlternative> SearchRegex(OcrResult ocrResult, List<IExtractionPattern> patterns, Region region, List<LocatorAnchor> anchors, string anchorIgnoreChars, List<IExtractionPattern> excludePatterns, bool ignoreEmptyAlternatives, int mediaIndex, bool anchorInRegion = false, bool stopOnFirst = false)
        {
            List<IAlternative> alternatives = new List<IAlternative>();

            // Anchor hits from every processed page collect here. Scoring later pairs them with
            // candidates only when their page indexes agree.
            List<Alternative> anchorAlternatives = new List<Alternative>();

            // A null result returns null rather than an empty list, which is the same value the
            // method returns when nothing matches.
            if (ocrResult == null)
                return null;

            // An empty page list throws here, before the Max call below, which would otherwise
            // throw on an empty sequence.
            if(!ocrResult.Pages.Any())
                throw new Exception("Recognition result file contains no pages");

            // Filter pages
            List<int> processPages = ProcessPagesGenerator.GenerateProcessPages(region.SearchablePages, ocrResult.Pages.Max(p => p.PageIndex) + 1, region.Step);

            // Create a rect out of the region
            Rect reg = new Rect(region.LocX / 100, region.LocY / 100, region.Width / 100, region.Height / 100);

            // The region's location and size are divided by 100 before use, so a region of
            // 0,0,100,100 becomes 0,0,1,1. The line filter below treats that as the whole page and
            // skips region filtering. Page numbers from the generator are matched one-based, hence
            // PageIndex+1.
            foreach (OcrPage page in ocrResult.Pages)
            {
                // Candidates are collected per page and deduplicated only within that page before
                // they join the overall list.
                List<IAlternative> pageAlternatives = new List<IAlternative>();

                if (processPages.Contains(page.PageIndex+1))
                {
                    //  Search all Anchors of anchor match settings
                    //  Create extraction patterns for anchor pattern
                    //  Use ProcessRegex to do a pattern matching
                    
                    if (anchors != null)
                    {
                        // Anchor lines are searched only when at least one anchor is enabled, and
                        // disabled anchors never contribute a pattern.
                        if (anchors.Any(p => p.Enabled))
                        {
                            foreach (OcrLine line in page.Lines)
                            {
                                // The anchor patterns are rebuilt for every line. Each pattern
                                // carries its anchor, and the hits' Anchor property is read back
                                // below to tie each hit to the anchor that found it.
                                List<IExtractionPattern> TempPatterns = new List<IExtractionPattern>();
                                foreach (LocatorAnchor anchor in anchors.Where(p => p.Enabled))
                                {
                                    TempPatterns.Add(new Pattern(true) { SearchPattern = anchor.SearchPattern, DictionaryId = anchor.DictionaryId, Enabled = anchor.Enabled, IgnoreSpaces = false, IgnoreChars = anchorIgnoreChars, Anchor = anchor });
                                }

                                List<OcrLine > anchorLines = null;

                                // With anchorInRegion the anchor search gets the caller's region,
                                // as the value search does. Otherwise a default Region is passed
                                // instead.
                                if (anchorInRegion == true)
                                {
                                    anchorLines = ProcessRegex(TempPatterns, line.Text, ignoreEmptyAlternatives, line, region);
                                }
                                else
                                {
                                    anchorLines = ProcessRegex(TempPatterns, line.Text, ignoreEmptyAlternatives, line, new Region());
                                }

                                if (anchorLines != null)
                                {
                                    foreach (OcrLine anchorLine in anchorLines)
                                    {
                                        // MatchedAnchorsString holds the matched anchor text for
                                        // now. Scoring uses it to label anchors whose pattern is
                                        // "§§".
                                        anchorAlternatives.Add(new Alternative() { Value = anchorLine.Text, Line = anchorLine, Anchor = anchorLine.Anchor as LocatorAnchor, MatchedAnchorsString = anchorLine.Anchor != null ? anchorLine.Text : null});
                                    }
                                }
                            }
                        }
                    }

                    foreach (OcrLine tempLine in page.Lines)
                    {
                        // line starts as the original OCR line and is replaced by a word-filtered
                        // copy when the region is narrower than the whole page. For example, with
                        // a region of 0.5,0,0.5,1 a line at Left 0.1 with Width 0.3 ends at 0.4,
                        // below 0.5, so it fails the overlap test and is skipped.
                        OcrLine line = tempLine;

                        // Apply region filter
                        if (reg.X > 0 || reg.Y > 0 || reg.Width < 1 || reg.Height < 1)
                        {
                            // Initial bounding box test
                            if (tempLine.Left + tempLine.Width >= reg.X &&
                                tempLine.Left <= reg.X + reg.Width &&
                                tempLine.Top + tempLine.Height >= reg.Y &&
                                tempLine.Top <= reg.Y + reg.Height)
                            {
                                // The copy keeps only the page index and the words lying fully
                                // inside the region. Words with zero or negative width or height
                                // are dropped before the containment test.
                                line = new OcrLine() { PageIndex = tempLine.PageIndex };

                                // Precise y word test
                                foreach (OcrWord word in tempLine.Words.Where(p=>p.Width > 0 && p.Height > 0))
                                {
                                    Rect w = new Rect(word.Left, word.Top, word.Width, word.Height);

                                    // If x words matches add word to word list
                                    if (reg.Contains(w))
                                    {
                                        line.Words.Add(word);
                                    }
                                }
                            }
                            else
                            {
                                // Lines whose bounding box does not touch the region contribute no
                                // candidates.
                                continue;
                            }
                        }

                        // Patterns run on the original line or on its word-filtered copy, and the
                        // caller's region is passed along too.
                        List<OcrLine> temp = ProcessRegex(patterns, line.Text, ignoreEmptyAlternatives, line, region);

                        if (temp != null)
                        {
                            foreach (OcrLine item in temp)
                            {
                                // The same text at the same left, top and page counts once. So
                                // several patterns matching identical text at one spot add a
                                // single candidate.
                                if (!pageAlternatives.Any(p=>p.Line.Left == item.Left && p.Line.Top == item.Top && p.PageIndex == item.PageIndex && p.Line.Text.Equals(item.Text)))
                                {
                                    // Value is the trimmed text. Confidence starts from the hit's
                                    // BaseWeight, and anchor bonuses are added in the scoring pass
                                    // below.
                                    pageAlternatives.Add(new Alternative()
                                    {
                                        MediaIndex = mediaIndex,
                                        Value = item.Text?.Trim(),
                                        Line = item,
                                        Confidence = item.BaseWeight
                                    });
                                }
                            }
                        }
                    }
                }
                // Pages outside the selection add an empty list, so only selected pages yield
                // candidates.
                alternatives.AddRange(pageAlternatives);
            }

            // sb and matchedAnchors are shared across candidates and cleared at the start of each
            // iteration.
            StringBuilder sb = new StringBuilder();
            List<ILocatorAnchor> matchedAnchors = new List<ILocatorAnchor>();

            // Each entry is cast to Alternative. Every entry was created as Alternative in the
            // passes above.
            foreach (Alternative alternative in alternatives)
            {
                sb.Clear();
                matchedAnchors.Clear();

                // Without any enabled anchor, every candidate gets a flat +100, the same bonus the
                // plain-text SearchRegex adds. With enabled anchors, the score is BaseWeight plus
                // the weights of matched anchors only.
                if (anchors != null)
                {
                    if (!anchors.Any(p => p.Enabled == true))
                    {
                        alternative.Confidence += 100;
                    }
                }
                else
                {
                    alternative.Confidence += 100;
                }

                // Every anchor hit is compared with the candidate, but only hits on the same page
                // can add weight.
                foreach (Alternative anchorAlternative in anchorAlternatives)
                {
                    if (alternative.PageIndex != anchorAlternative.PageIndex)
                        continue;

                    // Anchor distances are divided by 100 like the region, so an AnchorDistanceY
                    // of 5 becomes 0.05.
                    double distanceX = anchorAlternative.Anchor.AnchorDistanceX / 100;
                    double distanceY = anchorAlternative.Anchor.AnchorDistanceY / 100;

                    bool TextAlignmentMatches = false;

                    AnchorDistanceLogic TextAlignment = anchorAlternative.Anchor.AnchorDistanceLogic;

                    // These are the Exact-mode tolerances: ±0.02 horizontally and ±0.003
                    // vertically, in the same fractional units.
                    double precisionIndicatorX = 0.02;
                    double precisionIndicatorY = 0.003;

                    // An anchor may list several positions. matchedAnchors lets each anchor add
                    // its weight and label at most once per candidate, even when several positions
                    // or several hits of that anchor match.
                    foreach (AnchorPositions anchorPosition in anchorAlternative.Anchor.AnchorPositions)
                    {
                        switch (anchorPosition)
                        {
                            // North means the anchor lies above the candidate. Their horizontal
                            // spans must overlap, and the distance mode then decides how far below
                            // the anchor's bottom the candidate's top may be.
                            case AnchorPositions.North:
                                if ((alternative.Line.Left < anchorAlternative.Line.Right) && (alternative.Line.Right > anchorAlternative.Line.Left))
                                {
                                    switch (TextAlignment)
                                    {
                                        // Minimum passes when the top is less than distanceY below
                                        // the anchor's bottom. With bottom 0.20 and distanceY
                                        // 0.05, a top of 0.22 passes (0.17 < 0.20) and a top of
                                        // 0.26 fails (0.21).
                                        case AnchorDistanceLogic.Minimum:
                                            TextAlignmentMatches = alternative.Line.Top - distanceY < anchorAlternative.Line.Bottom + 0;
                                            break;
                                        // Exact compares top edges: the gap between the two tops
                                        // must equal distanceY within ±0.003.
                                        case AnchorDistanceLogic.Exact:
                                            TextAlignmentMatches = alternative.Line.Top - anchorAlternative.Line.Top <= distanceY + precisionIndicatorY && alternative.Line.Top - anchorAlternative.Line.Top >= distanceY - precisionIndicatorY;
                                            break;
                                        // Maximum passes only when the candidate's top is more
                                        // than distanceY below the anchor's bottom.
                                        case AnchorDistanceLogic.Maximum:
                                            TextAlignmentMatches = alternative.Line.Top - distanceY > anchorAlternative.Line.Bottom + 0;
                                            break;
                                    }

                                    // In every mode, the candidate's top may sit at most 0.005
                                    // above the anchor's bottom, which rejects candidates that lie
                                    // above the anchor.
                                    if (TextAlignmentMatches == true && alternative.Line.Top + 0.005 >= anchorAlternative.Line.Bottom)
                                    {
                                        if (!matchedAnchors.Contains(anchorAlternative.Anchor))
                                        {
                                            matchedAnchors.Add(anchorAlternative.Anchor);

                                            // An anchor whose pattern is "§§" is labelled with its
                                            // dictionary name between § signs plus the matched
                                            // anchor text. Any other anchor is labelled with its
                                            // pattern. Each label gets a position suffix, and
                                            // labels are separated by " | ".
                                            if (anchorAlternative.Anchor.SearchPattern.Equals("§§"))
                                            {
                                                sb.Append((sb.Length > 0 ? " | " : "") + "§" + anchorAlternative.Anchor.Dictionary.Name + "§" + anchorAlternative.MatchedAnchorsString + " (N)");
                                            }
                                            else
                                            {
                                                sb.Append((sb.Length > 0 ? " | " : "") + anchorAlternative.Anchor.SearchPattern + " (N)");
                                            }

                                            // The anchor's weight is added once, right after it is
                                            // recorded in matchedAnchors.
                                            alternative.Confidence += anchorAlternative.Anchor.Weight;
                                        }
                                    }
                                }
                                break;
                            // South means the anchor lies below the candidate. The spans must
                            // overlap horizontally, the candidate's top must be less than
                            // distanceY above the anchor's top, and its bottom at most 0.005 past
                            // the anchor's top. The distance mode is not consulted here.
                            case AnchorPositions.South:
                                if ((alternative.Line.Left < anchorAlternative.Line.Right) && (alternative.Line.Right > anchorAlternative.Line.Left))
                                {
                                    if (alternative.Line.Top + distanceY > anchorAlternative.Line.Top && alternative.Line.Bottom <= anchorAlternative.Line.Top + 0.005)
                                    {
                                        if (!matchedAnchors.Contains(anchorAlternative.Anchor))
                                        {
                                            matchedAnchors.Add(anchorAlternative.Anchor);

                                            if (anchorAlternative.Anchor.SearchPattern.Equals("§§"))
                                            {
                                                sb.Append((sb.Length > 0 ? " | " : "") + "§" + anchorAlternative.Anchor.Dictionary.Name + "§" + anchorAlternative.MatchedAnchorsString + " (S)");
                                            }
                                            else
                                            {
                                                sb.Append((sb.Length > 0 ? " | " : "") + anchorAlternative.Anchor.SearchPattern + " (S)");
                                            }

                                            alternative.Confidence += anchorAlternative.Anchor.Weight;
                                        }
                                    }
                                }
                                break;
                            // East means the anchor lies to the right. The vertical spans must
                            // overlap, the candidate must end at or before the anchor's left edge,
                            // and its left edge must be less than distanceX before it. The mode is
                            // ignored.
                            case AnchorPositions.East:
                                if ((alternative.Line.Top < anchorAlternative.Line.Bottom) && (alternative.Line.Bottom > anchorAlternative.Line.Top))
                                {
                                    if (alternative.Line.Left + distanceX > anchorAlternative.Line.Left && alternative.Line.Right <= anchorAlternative.Line.Left)
                                    {
                                        if (!matchedAnchors.Contains(anchorAlternative.Anchor))
                                        {
                                            matchedAnchors.Add(anchorAlternative.Anchor);

                                            if (anchorAlternative.Anchor.SearchPattern.Equals("§§"))
                                            {
                                                sb.Append((sb.Length > 0 ? " | " : "") + "§" + anchorAlternative.Anchor.Dictionary.Name + "§" + anchorAlternative.MatchedAnchorsString + " (E)");
                                            }
                                            else
                                            {
                                                sb.Append((sb.Length > 0 ? " | " : "") + anchorAlternative.Anchor.SearchPattern + " (E)");
                                            }

                                            alternative.Confidence += anchorAlternative.Anchor.Weight;
                                        }
                                    }
                                }
                                break;
                            // West means the anchor lies to the left. The vertical spans must
                            // overlap, and the distance mode is applied to horizontal positions.
                            case AnchorPositions.West:
                                if ((alternative.Line.Top < anchorAlternative.Line.Bottom) && (alternative.Line.Bottom > anchorAlternative.Line.Top))
                                {
                                    switch (TextAlignment)
                                    {
                                        // Minimum passes when the candidate's left edge is less
                                        // than distanceX past the anchor's right edge.
                                        case AnchorDistanceLogic.Minimum:
                                            TextAlignmentMatches = alternative.Line.Left - distanceX < anchorAlternative.Line.Right + 0;
                                            break;
                                        // Exact compares left edges: the gap must equal distanceX
                                        // within ±0.02. With distanceX 0.30, the gaps 0.28 to 0.32
                                        // pass.
                                        case AnchorDistanceLogic.Exact:
                                            TextAlignmentMatches = alternative.Line.Left - anchorAlternative.Line.Left <= distanceX + precisionIndicatorX && alternative.Line.Left - anchorAlternative.Line.Left >= distanceX - precisionIndicatorX;
                                            // Values that become an int once '.', ',' and spaces
                                            // are removed get a wider ±0.05 tolerance. With anchor
                                            // left 0.10, candidate left 0.43 and distanceX 0.30,
                                            // the gap 0.33 fails the narrow test, but "1.234,56"
                                            // becomes 123456 and the range 0.25 to 0.35 passes.
                                            // Digit strings beyond int range fail TryParse and
                                            // keep the narrow tolerance.
                                            if (TextAlignmentMatches == false && int.TryParse(alternative.Value.Replace(".", "").Replace(",", "").Replace(" ", ""), out int value))
                                            {
                                                TextAlignmentMatches = alternative.Line.Left - anchorAlternative.Line.Left <= distanceX + 0.05 && alternative.Line.Left - anchorAlternative.Line.Left >= distanceX - 0.05;
                                            }
                                            break;
                                        // Maximum passes only when the candidate's left edge is
                                        // more than distanceX past the anchor's right edge.
                                        case AnchorDistanceLogic.Maximum:
                                            TextAlignmentMatches = alternative.Line.Left - distanceX > anchorAlternative.Line.Right + 0;
                                            break;
                                    }

                                    // In every mode, the candidate must start at or to the right
                                    // of the anchor's right edge.
                                    if (TextAlignmentMatches == true && alternative.Line.Left >= anchorAlternative.Line.Right)
                                    {
                                        if (!matchedAnchors.Contains(anchorAlternative.Anchor))
                                        {
                                            matchedAnchors.Add(anchorAlternative.Anchor);

                                            if (anchorAlternative.Anchor.SearchPattern.Equals("§§"))
                                            {
                                                sb.Append((sb.Length > 0 ? " | " : "") + "§" + anchorAlternative.Anchor.Dictionary.Name + "§" + anchorAlternative.MatchedAnchorsString + " (W)");
                                            }
                                            else
                                            {
                                                sb.Append((sb.Length > 0 ? " | " : "") + anchorAlternative.Anchor.SearchPattern + " (W)");
                                            }

                                            alternative.Confidence += anchorAlternative.Anchor.Weight;
                                        }
                                    }
                                }
                                break;
                            // NorthWest means the anchor lies above and to the left. The candidate
                            // must start at or right of the anchor's right edge and at or below
                            // its bottom.
                            case AnchorPositions.NorthWest:
                                if ((alternative.Line.Left >= anchorAlternative.Line.Right) && (alternative.Line.Top >= anchorAlternative.Line.Bottom))
                                {
                                    switch (TextAlignment)
                                    {
                                        case AnchorDistanceLogic.Minimum:
                                            TextAlignmentMatches = alternative.Line.Left - distanceX < anchorAlternative.Line.Right + 0;
                                            TextAlignmentMatches &= alternative.Line.Top - distanceY < anchorAlternative.Line.Bottom + 0;
                                            break;
                                        // Exact applies the West horizontal test, including its
                                        // numeric widening, and additionally requires the top-edge
                                        // gap to equal distanceY within ±0.003.
                                        case AnchorDistanceLogic.Exact:
                                            TextAlignmentMatches = alternative.Line.Left - anchorAlternative.Line.Left <= distanceX + precisionIndicatorX && alternative.Line.Left - anchorAlternative.Line.Left >= distanceX - precisionIndicatorX;
                                            if (TextAlignmentMatches == false && int.TryParse(alternative.Value.Replace(".", "").Replace(",", "").Replace(" ", ""), out int value))
                                            {
                                                TextAlignmentMatches = alternative.Line.Left - anchorAlternative.Line.Left <= distanceX + 0.05 && alternative.Line.Left - anchorAlternative.Line.Left >= distanceX - 0.05;
                                            }
                                            TextAlignmentMatches &= alternative.Line.Top - anchorAlternative.Line.Top <= distanceY + precisionIndicatorY && alternative.Line.Top - anchorAlternative.Line.Top >= distanceY - precisionIndicatorY;
                                            break;
                                        case AnchorDistanceLogic.Maximum:
                                            TextAlignmentMatches = alternative.Line.Left - distanceX > anchorAlternative.Line.Right + 0;
                                            TextAlignmentMatches &= alternative.Line.Top - distanceY > anchorAlternative.Line.Bottom + 0;
                                            break;
                                    }

                                    // Besides the mode test, Minimum and Exact also require the
                                    // candidate to lie within distanceX and distanceY of the
                                    // anchor's bottom-right corner. Maximum skips this check
                                    // because it demands the opposite.
                                    if (TextAlignmentMatches == true && (TextAlignment == AnchorDistanceLogic.Maximum || (alternative.Line.Top - distanceY < anchorAlternative.Line.Bottom && alternative.Line.Left - distanceX < anchorAlternative.Line.Right)))
                                    {
                                        if (!matchedAnchors.Contains(anchorAlternative.Anchor))
                                        {
                                            matchedAnchors.Add(anchorAlternative.Anchor);

                                            if (anchorAlternative.Anchor.SearchPattern.Equals("§§"))
                                            {
                                                sb.Append((sb.Length > 0 ? " | " : "") + "§" + anchorAlternative.Anchor.Dictionary.Name + "§" + anchorAlternative.MatchedAnchorsString + " (NW)");
                                            }
                                            else
                                            {
                                                sb.Append((sb.Length > 0 ? " | " : "") + anchorAlternative.Anchor.SearchPattern + " (NW)");
                                            }

                                            alternative.Confidence += anchorAlternative.Anchor.Weight;
                                        }
                                    }
                                }
                                break;
                            // NorthEast means the anchor lies above and to the right. The
                            // candidate must end at or left of the anchor's left edge and sit at
                            // or below its bottom, less than distanceY below it and with its right
                            // edge less than distanceX before it. The mode is ignored.
                            case AnchorPositions.NorthEast:
                                if ((alternative.Line.Right <= anchorAlternative.Line.Left) && (alternative.Line.Top >= anchorAlternative.Line.Bottom))
                                {
                                    if (alternative.Line.Top - distanceY < anchorAlternative.Line.Bottom && alternative.Line.Right + distanceX > anchorAlternative.Line.Left)
                                    {
                                        if (!matchedAnchors.Contains(anchorAlternative.Anchor))
                                        {
                                            matchedAnchors.Add(anchorAlternative.Anchor);

                                            if (anchorAlternative.Anchor.SearchPattern.Equals("§§"))
                                            {
                                                sb.Append((sb.Length > 0 ? " | " : "") + "§" + anchorAlternative.Anchor.Dictionary.Name + "§" + anchorAlternative.MatchedAnchorsString + " (NE)");
                                            }
                                            else
                                            {
                                                sb.Append((sb.Length > 0 ? " | " : "") + anchorAlternative.Anchor.SearchPattern + " (NE)");
                                            }

                                            alternative.Confidence += anchorAlternative.Anchor.Weight;
                                        }
                                    }
                                }
                                break;
                            // SouthWest means the anchor lies below and to the left. The candidate
                            // must start at or right of the anchor's right edge and end at or
                            // above its top, within distanceY and distanceX. The mode is ignored.
                            case AnchorPositions.SouthWest:
                                if ((alternative.Line.Left >= anchorAlternative.Line.Right) && (alternative.Line.Bottom <= anchorAlternative.Line.Top))
                                {
                                    if (alternative.Line.Bottom + distanceY > anchorAlternative.Line.Top && alternative.Line.Left - distanceX < anchorAlternative.Line.Right)
                                    {
                                        if (!matchedAnchors.Contains(anchorAlternative.Anchor))
                                        {
                                            matchedAnchors.Add(anchorAlternative.Anchor);

                                            if (anchorAlternative.Anchor.SearchPattern.Equals("§§"))
                                            {
                                                sb.Append((sb.Length > 0 ? " | " : "") + "§" + anchorAlternative.Anchor.Dictionary.Name + "§" + anchorAlternative.MatchedAnchorsString + " (SW)");
                                            }
                                            else
                                            {
                                                sb.Append((sb.Length > 0 ? " | " : "") + anchorAlternative.Anchor.SearchPattern + " (SW)");
                                            }

                                            alternative.Confidence += anchorAlternative.Anchor.Weight;
                                        }
                                    }
                                }
                                break;
                            // SouthEast means the anchor lies below and to the right. The
                            // candidate must end at or left of the anchor's left edge and at or
                            // above its top, within distanceY and distanceX. The mode is ignored.
                            case AnchorPositions.SouthEast:
                                if ((alternative.Line.Right <= anchorAlternative.Line.Left) && (alternative.Line.Bottom <= anchorAlternative.Line.Top))
                                {
                                    if (alternative.Line.Bottom + distanceY > anchorAlternative.Line.Top && alternative.Line.Right + distanceX > anchorAlternative.Line.Left)
                                    {
                                        if (!matchedAnchors.Contains(anchorAlternative.Anchor))
                                        {
                                            matchedAnchors.Add(anchorAlternative.Anchor);

                                            if (anchorAlternative.Anchor.SearchPattern.Equals("§§"))
                                            {
                                                sb.Append((sb.Length > 0 ? " | " : "") + "§" + anchorAlternative.Anchor.Dictionary.Name + "§" + anchorAlternative.MatchedAnchorsString + " (SE)");
                                            }
                                            else
                                            {
                                                sb.Append((sb.Length > 0 ? " | " : "") + anchorAlternative.Anchor.SearchPattern + " (SE)");
                                            }

                                            alternative.Confidence += anchorAlternative.Anchor.Weight;
                                        }
                                    }
                                }
                                break;
                            // Concentric requires exactly equal top, bottom and left edges as
                            // doubles, as when the anchor hit and the candidate come from the same
                            // line. The right edges are not compared.
                            case AnchorPositions.Concentric:
                                if (alternative.Line.Top == anchorAlternative.Line.Top && alternative.Line.Bottom == anchorAlternative.Line.Bottom && alternative.Line.Left == anchorAlternative.Line.Left)
                                {
                                    if (!matchedAnchors.Contains(anchorAlternative.Anchor))
                                    {
                                        matchedAnchors.Add(anchorAlternative.Anchor);

                                        if (anchorAlternative.Anchor.SearchPattern.Equals("§§"))
                                        {
                                            sb.Append((sb.Length > 0 ? " | " : "") + "§" + anchorAlternative.Anchor.Dictionary.Name + "§" + anchorAlternative.MatchedAnchorsString + " (C)");
                                        }
                                        else
                                        {
                                            sb.Append((sb.Length > 0 ? " | " : "") + anchorAlternative.Anchor.SearchPattern + " (C)");
                                        }

                                        alternative.Confidence += anchorAlternative.Anchor.Weight;
                                    }
                                }
                                break;
                            // An unknown position throws and aborts the whole search, not just
                            // this candidate.
                            default:
                                throw new Exception("Unhandled anchor position: "+anchorPosition);
                        }
                    }
                   
                }
                // A candidate with no matched anchor gets an empty string here.
                alternative.MatchedAnchorsString = sb.ToString();
            }

            // Apply ExcludePatterns
            alternatives.RemoveAll(p => ProcessRegex(excludePatterns, p.Value, ignoreEmptyAlternatives, null, null) != null);

            // Just before this, any candidate whose value matches an exclude pattern was removed,
            // with no line or region passed to ProcessRegex. An empty result returns null, never
            // an empty list.
            if (alternatives.Any())
                return alternatives;

            return null;
        }

        /// <summary>
        /// Joins the line texts of the selected pages, limited to the region when one is set, and
        /// hands the text to ProcessRecords with the locator. A null result returns without
        /// processing.
        /// </summary>
        public void SearchRecordsOcrResult(OcrResult ocrResult, DatabaseLocator locator, Region region)
        {
            if (ocrResult == null)
                return;

            if (!ocrResult.Pages.Any())
                throw new Exception("Recognition result file contains no pages");

            // Filter pages
            List<int> processPages = ProcessPagesGenerator.GenerateProcessPages(region.SearchablePages, ocrResult.Pages.Max(p => p.PageIndex) + 1, region.Step);

            // Create a rect out of the region
            Rect reg = new Rect(region.LocX / 100, region.LocY / 100, region.Width / 100, region.Height / 100);

            // An all-zero region means no region, and every line on the selected pages is kept.
            // Otherwise a line is kept when its box overlaps the region or when it lacks a
            // positive width or height, because && binds tighter than || in the test below.
            bool RegionDefined = region.LocX != 0 || region.LocY != 0 || region.Width != 0 || region.Height != 0;

            // Create page text
            StringBuilder allOcrLinesText = new StringBuilder();
            foreach (OcrPage page in ocrResult.Pages)
            {
                if (processPages.Contains(page.PageIndex + 1))
                {
                    // Compile full page text
                    foreach (OcrLine ocrLine in page.Lines)
                    {
                        if (RegionDefined == false || ocrLine.Width <= 0 || ocrLine.Height <= 0 || ocrLine.Left + ocrLine.Width >= reg.X && ocrLine.Left <= reg.X + reg.Width && ocrLine.Top + ocrLine.Height >= reg.Y && ocrLine.Top <= reg.Y + reg.Height)
                        {
                            // Each line's text is followed by a space, so the joined text ends
                            // with one trailing space.
                            allOcrLinesText.Append(ocrLine.Text + " ");
                        }
                    }
                }
            }
            ProcessRecords(locator, allOcrLinesText.ToString());
        }

        /// <summary>
        /// Runs the same record processing for plain strings. Each string is followed by a space,
        /// and no page or region filter applies.
        /// </summary>
        public void SearchRecordsText(List<string> lines, DatabaseLocator locator)
        {
            // Create page text
            StringBuilder allOcrLinesText = new StringBuilder();
            foreach (string line in lines)
            {
                allOcrLinesText.Append(line + " ");
            }
            ProcessRecords(locator, allOcrLinesText.ToString());
        }

        /// <summary>
        /// Builds text from the lines of the selected pages, joined by single spaces, and returns
        /// whatever the locator's ProcessFunctionFiles yields for it. A null OCR result gives null.
        /// </summary>
        public List<IFunctionFileLocatorResult> SearchFunctionFilesOcrResult(OcrResult ocrResult, FunctionFileLocator locator, Region region)
        {
            if (ocrResult == null)
                return null;

            if (!ocrResult.Pages.Any())
                throw new Exception("Recognition result file contains no pages");

            // Filter pages
            List<int> processPages = ProcessPagesGenerator.GenerateProcessPages(region.SearchablePages, ocrResult.Pages.Max(p => p.PageIndex) + 1, region.Step);

            // Create a rect out of the region
            Rect reg = new Rect(region.LocX / 100, region.LocY / 100, region.Width / 100, region.Height / 100);

            // Create page text
            StringBuilder allOcrLinesText = new StringBuilder();
            foreach (OcrPage page in ocrResult.Pages)
            {
                if (processPages.Contains(page.PageIndex + 1))
                {
                    // Compile full page text
                    foreach (OcrLine ocrLine in page.Lines)
                    {
                        // This method has no all-zero region shortcut. With a region of 0,0,0,0
                        // the overlap test keeps only lines whose left and top are at most 0, plus
                        // lines without a positive size.
                        if (ocrLine.Width <= 0 || ocrLine.Height <= 0 || ocrLine.Left + ocrLine.Width >= reg.X && ocrLine.Left <= reg.X + reg.Width && ocrLine.Top + ocrLine.Height >= reg.Y && ocrLine.Top <= reg.Y + reg.Height)
                        {
                            // The separator is added only between lines, so the text has no
                            // leading or trailing space.
                            allOcrLinesText.Append((allOcrLinesText.Length == 0 ? "" : " ") + ocrLine.Text);
                        }
                    }
                }
            }
            return locator.ProcessFunctionFiles(locator, allOcrLinesText.ToString());
        }

        /// <summary>
        /// Plain-text variant of the function-file search. The strings are joined by single spaces,
        /// and no page or region filter applies.
        /// </summary>
        public List<IFunctionFileLocatorResult> SearchFunctionFilesText(List<string> lines, FunctionFileLocator locator)
        {
            // Create page text
            StringBuilder allOcrLinesText = new StringBuilder();
            foreach (string line in lines)
            {
                allOcrLinesText.Append((allOcrLinesText.Length == 0 ? "" : " ") + line);
            }
            return locator.ProcessFunctionFiles(locator, allOcrLinesText.ToString());
        }

        /// <summary>
        /// Runs the patterns over a single text. Null or empty text returns null before
        /// ProcessRegex is called.
        /// </summary>
        public override List<IAlternative> SearchRegex(string text, List<IExtractionPattern> patterns, bool ignoreEmptyAlternatives, bool stopOnFirst)
        {
            List<IAlternative> alternatives = new List<IAlternative>();

            if (string.IsNullOrEmpty(text))
                return null;

            // No OCR line and no region are passed, and stopOnFirst is forwarded to ProcessRegex.
            List<OcrLine> temp = ProcessRegex(patterns, text, ignoreEmptyAlternatives, null, null, stopOnFirst);

            if (temp != null)
            {
                // Confidence gets the same +100 that OCR candidates receive when no anchor is
                // enabled. FileNameFull is set to the literal "TEXT" and no line is attached.
                temp.ForEach(p => alternatives.Add(new Alternative
                {
                    FileNameFull = "TEXT",
                    Value = p.Text,
                    Confidence = p.BaseWeight + 100
                }));
            }

            // Returns null, not an empty list, when no pattern matched.
            if(alternatives.Count > 0)
                return alternatives;
            return null;
        }
    }
}
