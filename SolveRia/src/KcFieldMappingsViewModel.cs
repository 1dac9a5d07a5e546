/*
 * Field mappings for one content type; the caller supplies the fields column header, and
 * ContentType re-exposes the base content type with its specific type.
 */
using CECommon.Interfaces;
using CECommonUI;
using CEConnectorKC.Settings;

namespace SolveRia
{
    public class KcFieldMappingsViewModel : BaseFieldMappingsViewModel
    {
        public KcFieldMappingsViewModel(CEContentType contentType, TreeViewItemViewModel parent, string fieldsColumnHeader) : base(contentType, parent)
        {
            FieldsColumnHeader = fieldsColumnHeader;
        }

        public new CEContentType ContentType
        {
            // as yields null when BaseContentType is not a CEContentType.
            get { return BaseContentType as CEContentType; }
            set { BaseContentType = value; }
        }
    }
}
