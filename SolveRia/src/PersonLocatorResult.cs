using CECommon.Interfaces;
using System.Collections.Generic;

namespace SolveRia
{
    /// <summary>
    /// The persons a person locator found in one document.
    /// </summary>
    public class PersonLocatorResult
    {
        public string FullPath { get; set; }

        public List<IAlternative> Alternatives { get; set; } = new List<IAlternative>();
    }
}
