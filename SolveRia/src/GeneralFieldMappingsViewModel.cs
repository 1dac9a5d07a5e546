using CECommon.Interfaces;
using CECommonUI;

namespace SolveRia
{
    /// <summary>
    /// Field mappings of a general export: the index file fields and the values they are filled
    /// with.
    /// </summary>
    public class GeneralFieldMappingsViewModel : BaseFieldMappingsViewModel
    {
        public GeneralFieldMappingsViewModel(ICEContentType contentType, TreeViewItemViewModel parent) : base(contentType, parent)
        {
        }
    }
}
