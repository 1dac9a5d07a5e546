using System;
using System.Collections.Generic;
using System.Globalization;

namespace VeltaRio
{
    /// <summary>
    /// Turns a page list into page numbers.
    /// </summary>
    public static class ProcessPagesGenerator
    {
        /// <summary>
        /// Returns the one-based pages of a document of pageCount pages that a list such as "1",
        /// "1,3-5" or "2-N" (N is the last page) names, taking every step-th page of a range. An
        /// empty list names every page; pages past the end are left out.
        /// </summary>
        public static List<int> GenerateProcessPages(string searchablePages, int pageCount, int step)
        {
            List<int> pages = new List<int>();
            foreach (string item in (string.IsNullOrWhiteSpace(searchablePages) ? "1-N" : searchablePages).Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] bounds = item.Split('-');
                int last = Math.Min(ParsePage(bounds[bounds.Length - 1], pageCount), pageCount);
                for (int page = ParsePage(bounds[0], pageCount); page <= last; page += Math.Max(step, 1))
                {
                    if (page >= 1 && !pages.Contains(page))
                        pages.Add(page);
                }
            }
            return pages;
        }

        private static int ParsePage(string value, int pageCount)
        {
            return value.Trim().Equals("N", StringComparison.OrdinalIgnoreCase) ? pageCount : int.Parse(value.Trim(), CultureInfo.InvariantCulture);
        }
    }
}
