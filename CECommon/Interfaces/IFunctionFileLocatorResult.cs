using System.Collections.Generic;
using CECommon.Structures;

namespace CECommon.Interfaces
{
    /// <summary>
    /// A function of a function file whose words were found in a document.
    /// </summary>
    public interface IFunctionFileLocatorResult
    {
        string Type { get; }

        string SubType { get; }

        string FileNameFull { get; set; }

        string FileName { get; }

        /// <summary>
        /// The words of the text the function was found by.
        /// </summary>
        List<IAlternative> MatchedWords { get; }

        WorkflowDocument Document { get; set; }
    }
}
