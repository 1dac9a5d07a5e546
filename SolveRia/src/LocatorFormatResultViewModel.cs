/*
 * Pairs an IAlternative with an IsResultValid flag that stays 0 until results checking sets 1 or
 * -1.
 */
using CECommon.Interfaces;

namespace SolveRia
{
    public class LocatorFormatResultViewModel
    {
        public LocatorFormatResultViewModel(IAlternative alt)
        {
            Alternative = alt;
        }

        public IAlternative Alternative { get; set; }

        public int IsResultValid { get; set; }
    }
}
