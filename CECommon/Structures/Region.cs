namespace CECommon.Structures
{
    /// <summary>
    /// The part of a document a locator searches: a rectangle in percentages of the page (the
    /// whole page unless set) on the pages listed in SearchablePages, e.g. "1", "1,3-5", "2-N"
    /// (N is the last page), taking every Step-th page of a range.
    /// </summary>
    public class Region
    {
        public double LocX { get; set; }

        public double LocY { get; set; }

        public double Width { get; set; } = 100;

        public double Height { get; set; } = 100;

        public string SearchablePages { get; set; } = "1-N";

        public int Step { get; set; } = 1;
    }
}
