using System.Collections.Generic;

namespace CEClassifierBuilder
{
    /// <summary>
    /// The catalog of a classifier workspace: the labels its documents can get.
    /// </summary>
    public class BuilderModel
    {
        public List<string> CatalogLabels { get; set; } = new List<string>();
    }
}
