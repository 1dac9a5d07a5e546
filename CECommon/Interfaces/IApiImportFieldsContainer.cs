using System.Collections.Generic;
using CECommon.Structures;

namespace CECommon.Interfaces
{
    /// <summary>
    /// Settings that declare the fields the import API takes.
    /// </summary>
    public interface IApiImportFieldsContainer
    {
        List<ApiImportField> ApiImportFields { get; }
    }
}
